/*
 * Builds the achievements screen. It copies each percentage from GlobalManager.instance.alc.sa,
 * then a coroutine fills the vertical scroll one cell per frame, setting each cell's localized
 * title, description and badge color. Completed cells get a button that opens a popup showing the
 * achievement's text and filling its FacebookPostManager. The coroutine waits until the popup's
 * button is tapped, then destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AchievementSectionFSM : MonoBehaviour
{
    public ButtonBehaviour backButton;
    private int[] achList;
    public AchievementRowCell cell;
    public List<GameObject> instantiated = new List<GameObject>();
    public GameObject sliceNero;
    public VerticalScrollBehaviour scroll;
    public int cellPoolSize = 30;
    public List<AchievementRowCell> achTemp = new List<AchievementRowCell>();

    /// <summary>
    /// Index where each achievement group starts. A cell's offset from its group start picks its
    /// completion color: index 7 is in the group starting at 5, so it gets color 2.
    /// </summary>
    private int[] firstElementsIndexes = new int[] { 0, 5, 10, 15, 20, 24, 28 };

    public void InitializeAchievementsList()
    {
        List<int> goal = new List<int>();
        foreach (SingleAchievement achi in GlobalManager.instance.alc.sa)
        {
            goal.Add(achi.perc);
        }

        // achList keeps sa's order, so cell index i shows achievement i.
        achList = goal.ToArray();
        StartCoroutine(initScrollContent());
    }

    private IEnumerator initScrollContent()
    {
        int achGroup = 0;
        // One cell is built per batch. The first batch goes to InitializeScrollContent, and each
        // later batch is appended by AddContents, one per frame.
        int step = 1;

        List<OneColumnScrollRowCell> scrollContents = new List<OneColumnScrollRowCell>();
        for (int i = 0; i < step; i++)
        {
            // The group advances at most once per index, which is enough because indexes rise by
            // one and the groups are contiguous.
            if (achGroup + 1 < firstElementsIndexes.Length)
            {
                if (i >= firstElementsIndexes[achGroup + 1])
                {
                    achGroup++;
                }
            }

            AchievementRowCell ach = Instantiate(cell) as AchievementRowCell;
            ach.graphic.Title = StringExtensions.t("NOME_ACHI_" + i);
            // Completed achievements use the _UNLOCKED description key, and this is also the text
            // the popup shows.
            ach.graphic.Description = StringExtensions.t("DESC_ACHI_" + i + (achList[i] >= 100 ? "_UNLOCKED" : string.Empty));
            ach.SetPercentage(achList[i], i - firstElementsIndexes[achGroup]);
            if (achList[i] >= 100)
            {
                ach.openButton.ClickButtonEvent += ApriAchievement;
            }
            scrollContents.Add(ach);
        }

        scroll.DeactivateHiddenCells = true;
        scroll.AutocorrectLimits = true;
        scroll.InitializeScrollContent(scrollContents.ToArray(), false);
        yield return new WaitForSeconds(0.1f);

        int cont = step;
        // The inner loop never builds an index at or past achList.Length - 5; with one entry per
        // Achies value (36), that covers indexes 0 to 30.
        while (scroll.ContentLength < achList.Length - 5)
        {
            scrollContents.Clear();
            for (int i = cont; i < cont + step && i < achList.Length - 5; i++)
            {
                if (achGroup + 1 < firstElementsIndexes.Length)
                {
                    if (i >= firstElementsIndexes[achGroup + 1])
                    {
                        achGroup++;
                    }
                }

                AchievementRowCell ach = Instantiate(cell) as AchievementRowCell;
                ach.graphic.Title = StringExtensions.t("NOME_ACHI_" + i);
                ach.graphic.Description = StringExtensions.t("DESC_ACHI_" + i + (achList[i] >= 100 ? "_UNLOCKED" : string.Empty));
                ach.SetPercentage(achList[i], i - firstElementsIndexes[achGroup]);
                if (achList[i] >= 100)
                {
                    ach.openButton.ClickButtonEvent += ApriAchievement;
                }
                scrollContents.Add(ach);
            }
            scroll.AddContents(scrollContents.ToArray(), false);
            yield return null;
            cont += step;
        }
    }

    private void ApriAchievement(ButtonBehaviour arg1, TouchSample arg2)
    {
        // The clicked button must be a direct child of its AchievementRowCell.
        AchievementRowCell arc = arg1.transform.parent.GetComponent<AchievementRowCell>();
        StartCoroutine(ApriAchievementIterator(arc));
    }

    private IEnumerator ApriAchievementIterator(AchievementRowCell arc)
    {
        // fmp stays disabled while the popup is open and is turned back on only after the popup's
        // button is tapped.
        GlobalManager.instance.fmp.enabled = false;
        GameObject popup = Instantiate(Resources.Load("Prefab/PaginaAchiConSfondo")) as GameObject;
        PaginaAchiPopup pap = popup.GetComponent<PaginaAchiPopup>();
        pap.facebook.Initialize(arc.graphic.Description, StringExtensions.t("LINK_TO_FUNBERS_PAGE"), arc.graphic.Title,
            "http://cdn.shephertz.com/repository/files/YOUR_APP_KEY/YOUR_FILE_ID/icona_achi_sbloccato.png",
            string.Format(StringExtensions.t("ACHI_POST_CAPTION"), arc.graphic.Title));
        pap.titoloAchi.text = arc.graphic.Title;
        pap.titoloAchi.Commit();
        pap.descrizioneAchi.text = arc.graphic.Description;
        pap.descrizioneAchi.Commit();

        SoundEffectManager.instance.Play(Audio.AwardAchievement);
        StartCoroutine(pap.toBounce.transform.Bounce());
        // The popup button's handler sets status to 1. The loop below checks it every frame, then
        // the popup is destroyed along with that handler.
        int status = 0;
        pap.button.ClickButtonEvent += delegate (ButtonBehaviour arg1_, TouchSample arg2_)
        {
            status = 1;
        };

        while (status == 0)
        {
            yield return null;
        }

        GlobalManager.instance.fmp.enabled = true;
        Destroy(popup);
    }
}
