/*
 * Draws an achievement's progress on a row cell. Partial progress appears as rotated copies of a
 * slice sprite around the achievement image. Completion replaces that image with a badge tinted
 * from a fixed palette.
 */
using UnityEngine;

public class AchievementRowCell : OneColumnScrollRowCell
{
    public ButtonBehaviour openButton;
    public tk2dSprite achievementImage;
    public GameObject progressionSlice;
    public GameObject unlockBadgeRef;
    public GenericRowCellGraphic graphic;

    /// <summary>
    /// Palette for completed badges; the caller passes an index into it, or -1 for a random pick.
    /// </summary>
    private Color[] completeColors = new Color[] {
			new Color(1, 163f/255f, 1),		//pink
			new Color(1, 163f/255f, 163f/255f),	//red
			new Color(0.8f, 163f/255f, 1),	//purple
			new Color(145f/255f, 213f/255f, 1),//cyan-ish
			new Color(145f/255f, 1, 155f/255f)};//green-ish

    public void SetPercentage(int per, int completitionColorIndex = -1)
    {
        // Below 100 the value is capped at 95, so an incomplete ring is never drawn full.
        if (per < 100)
        {
            per = Mathf.Min(95, per);
        }
        if (per == 0)
        {
            progressionSlice.renderer.enabled = false;
        }
        else if (per < 100)
        {
            float d = 15;
            float r = d;
            // Each clone covers 15 degrees: at 50 percent, 180 / 15 gives 12 clones rotated from
            // -15 to -180 degrees, and a negative value gives none. Each call adds clones on top
            // of any from earlier calls.
            int n = (int)((per * 3.6f) / d);
            progressionSlice.renderer.enabled = true;
            for (int i = 0; i < n; i++)
            {
                GameObject go = Instantiate(progressionSlice) as GameObject;
                go.transform.parent = achievementImage.transform;
                go.transform.localPosition = Vector3.forward * 1f;
                go.transform.localEulerAngles = Vector3.forward * -r;

                r += d;
            }
        }
        else
        {
            Transform tr = achievementImage.transform.parent;
            Vector3 v = achievementImage.transform.localPosition;
            Destroy(achievementImage.gameObject);
            progressionSlice = null;

            GameObject go = Instantiate(unlockBadgeRef) as GameObject;
            go.transform.parent = tr;
            go.transform.localPosition = v;

            tk2dSprite sp = go.GetComponent<tk2dSprite>();
            if (completitionColorIndex == -1)
            {
                sp.color = completeColors[Random.Range(0, completeColors.Length)];
            }
            else
            {
                // An index past the end of the palette leaves the badge sprite's own color
                // unchanged.
                if (completitionColorIndex < completeColors.Length)
                {
                    sp.color = completeColors[completitionColorIndex];
                }
            }
        }
    }
}
