using UnityEngine;

/// <summary>
/// The pass-and-play settings screen, in the menu's place and with its input: the two players'
/// names, typed through its OpenKeyboard and kept as GIOCATORE1 and GIOCATORE2 (PaPManager and
/// PassAndPlayRiassuntoManager read them); play starts the match, back shows the menu again.
/// buttons: 0 and 1 the names' fields, 2 play, 3 back; testi: the two names.
/// </summary>
public class ImpostazioniPaP : MonoBehaviour {
    public ButtonBehaviour[] buttons;
    public tk2dTextMesh[] testi;

    static readonly string[] chiavi = { "GIOCATORE1", "GIOCATORE2" };

    void Start () {
        GlobalManager.instance.fmp.enabled = false;
        MenuPrincipaleManager.instance.transform.localPosition = Vector3.up * 10000f;
        OpenKeyboard tastiera = GetComponent<OpenKeyboard>();
        for (int i = 0; i < 2; i++) {
            tk2dTextMesh nome = testi[i];
            // An empty name falls back to the default one.
            string vuoto = ("PLAYER_" + (i + 1)).t();
            nome.text = PlayerPrefs.GetString(chiavi[i], vuoto);
            nome.Commit();
            buttons[i].ClickButtonEvent += (b, t) => StartCoroutine(tastiera.OpenKeyboardToText(nome, TypeText.ALPHANUMERIC, vuoto, 10, false, string.Empty));
        }
        buttons[2].ClickButtonEvent += (b, t) => {
            SoundEffectManager.instance.Play(Audio.Button, 1f);
            for (int i = 0; i < 2; i++)
                PlayerPrefs.SetString(chiavi[i], testi[i].text);
            // The match shows the menu again at its end, back on the challenge list.
            MenuPrincipaleManager.instance.StartCoroutine(MenuPrincipaleManager.instance.BackToPagina1From2Iterator());
            Instantiate(Resources.Load("Prefab/PassAndPlay"));
            Destroy(gameObject);
        };
        buttons[3].ClickButtonEvent += (b, t) => {
            SoundEffectManager.instance.Play(Audio.ButtonBack, 1f);
            MenuPrincipaleManager.instance.transform.localPosition = Vector3.zero;
            GlobalManager.instance.fmp.enabled = true;
            Destroy(gameObject);
        };
    }
}
