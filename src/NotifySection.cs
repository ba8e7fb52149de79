/*
 * Shows pending friend requests and lets the user accept one by tapping its row, or reject one by
 * dragging it past its break point. Each choice goes through a confirm popup. On yes, every row is
 * destroyed, the loading indicator is shown, and the accept or reject reply, whether success or
 * failure, reruns InitializeSection to fetch and rebuild the list. goes tracks every row built so
 * all can be cleared before the rebuild.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

public class NotifySectionFSM : LazySection
{
    public GameObject amicoPrefab;
    public GameObject loading;
    public DragBoxBehaviour scroll;
    private List<GameObject> goes = new List<GameObject>();
    private FingerManagerEvolution fme;

    public override void InitializeSection(params GameObject[] initializationData)
    {
        // Runs again after every accept, reject or failed fetch, so it looks up fme and requests
        // the list each time.
        fme = GameObject.FindGameObjectWithTag("CameraSettings").GetComponent<FingerManagerEvolution>();
        System.GC.Collect(0);
        IxdeVik.MMLib.instance.friendsService.GetFriendRequest(GlobalManager.instance.sessionId, FriendRequestSuccess, FriendRequestFailure);
    }

    public override void DisposeSection()
    {
        System.GC.Collect(0);
    }

    private void FriendRequestSuccess(JObject json)
    {
        // Scale zero hides the loading indicator; the yes handlers show it again with scale one.
        loading.transform.localScale = Vector3.zero;
        // Json.NET maps the reply onto the container classes below by field name: Success, then
        // Pending, then Username and Avatar.
        ListaAmicizieContainer lac = JsonConvert.DeserializeObject<ListaAmicizieContainer>(json.ToString());

        if (lac.Success != null && lac.Success.Pending != null && lac.Success.Pending.Length > 0)
        {
            for (int i = 0; i < lac.Success.Pending.Length; i++)
            {
                GameObject go = Instantiate(amicoPrefab) as GameObject;
                goes.Add(go);
                go.transform.parent = scroll.transform;
                // Rows step down 90 units from y 190, so rows 0, 1 and 2 sit at 190, 100 and 10.
                go.transform.localPosition = Vector3.up * (190 - (i * 90));
                NotificaAmicizia na = go.GetComponent<NotificaAmicizia>();
                na.drag.DistanceBreakPointEvent += HandleDistanceBreakPointEvent;
                na.main.ClickButtonEvent += HandleClickButtonEvent;

                AmicoTrovato at = go.GetComponent<AmicoTrovato>();
                at.tk.text = lac.Success.Pending[i].Username;
                at.tk.Commit();
                at.UpdateAvatar(lac.Success.Pending[i].Avatar);
            }
        }
        else
        {
            // A missing Success or Pending, or an empty Pending array, shows a no-notifications
            // slice and locks scrolling.
            GameObject go = Instantiate(Resources.Load("Prefab/SliceNessunaNotifica")) as GameObject;
            go.transform.parent = scroll.transform;
            go.transform.localPosition = Vector3.down * 30f;
            goes.Add(go);
            scroll.GetComponent<DragBoxBehaviour>().LockAll(true);
        }
    }

    private void HandleClickButtonEvent(ButtonBehaviour arg1, TouchSample arg2)
    {
        SoundEffectManager.instance.Play(Audio.Button, 1);
        fme.enabled = false;
        // Removed so repeated taps on the same row cannot open several popups; the no handler adds
        // it back.
        arg1.ClickButtonEvent -= HandleClickButtonEvent;

        GameObject popup = Instantiate(Resources.Load("Prefab/PopupConferma")) as GameObject;
        PopupConferma pc = popup.GetComponent<PopupConferma>();
        StartCoroutine(pc.corpo.transform.Bounce());
        pc.text.text = StringExtensions.t("ACCETTA_AMICIZIA_DOMANDA");
        pc.text.Commit();
        pc.no.ClickButtonEvent += delegate (ButtonBehaviour arg1_2, TouchSample arg2_2)
        {
            SoundEffectManager.instance.Play(Audio.Button, 1);
            Destroy(popup);
            fme.enabled = true;
            arg1.ClickButtonEvent += HandleClickButtonEvent;
        };

        pc.si.ClickButtonEvent += delegate (ButtonBehaviour arg1_2, TouchSample arg2_2)
        {
            SoundEffectManager.instance.Play(Audio.Button, 1);
            // The list is rebuilt from the server reply, so every row is destroyed, not only the
            // accepted one.
            foreach (GameObject go in goes)
            {
                Destroy(go);
            }
            goes.Clear();

            Destroy(popup);
            loading.transform.localScale = Vector3.one;
            // The username is read from the row after Destroy was called on it. Unity defers
            // destruction to the end of the frame, so the row can still be read here.
            IxdeVik.MMLib.instance.friendsService.AcceptFriendRequest(GlobalManager.instance.sessionId, arg1.gameObject.transform.parent.GetComponent<AmicoTrovato>().tk.text, delegate (JObject json) {

                InitializeSection();
            }, delegate (int errorInt, string errorDesc) {

                InitializeSection();
            });

            fme.enabled = true;
        };
    }

    private void HandleDistanceBreakPointEvent(MonoBehaviour dragBehaviour, TouchSample touch)
    {
        SoundEffectManager.instance.Play(Audio.Button, 1);
        fme.enabled = false;

        DragBoxBehaviour dbb = dragBehaviour as DragBoxBehaviour;
        // The dragged row snaps back to where the drag started before the popup appears.
        dbb.transform.localPosition = dbb.startPosition;
        dbb.DistanceBreakPointEvent -= HandleDistanceBreakPointEvent;

        GameObject popup = Instantiate(Resources.Load("Prefab/PopupConferma")) as GameObject;
        PopupConferma pc = popup.GetComponent<PopupConferma>();
        StartCoroutine(pc.corpo.transform.Bounce());
        pc.text.text = StringExtensions.t("RIFIUTA_AMICIZIA_DOMANDA");
        pc.text.Commit();
        pc.no.ClickButtonEvent += delegate (ButtonBehaviour arg1, TouchSample arg2)
        {
            SoundEffectManager.instance.Play(Audio.Button, 1);
            Destroy(popup);
            fme.enabled = true;
            dbb.DistanceBreakPointEvent += HandleDistanceBreakPointEvent;
        };

        pc.si.ClickButtonEvent += delegate (ButtonBehaviour arg1, TouchSample arg2)
        {
            SoundEffectManager.instance.Play(Audio.Button, 1);
            foreach (GameObject go in goes)
            {
                Destroy(go);
            }
            goes.Clear();

            Destroy(popup);
            loading.transform.localScale = Vector3.one;
            IxdeVik.MMLib.instance.friendsService.RejectFriendRequest(GlobalManager.instance.sessionId, dbb.GetComponent<AmicoTrovato>().tk.text, delegate (JObject json) {
                InitializeSection();
            }, delegate (int errorInt, string errorDesc) {

                InitializeSection();
            });

            fme.enabled = true;
        };
    }

    /// <summary>
    /// A failed fetch retries straight away by rerunning InitializeSection.
    /// </summary>
    private void FriendRequestFailure(int errorCode, string errorDesc)
    {
        InitializeSection();
    }
}

/// <summary>
/// Matches a reply in which Success holds a Pending array of Username and Avatar entries.
/// </summary>
public class ListaAmicizieContainer
{
    public ListaAmicizie Success;
}

public class ListaAmicizie
{
    public AmicoInAttesa[] Pending;
}

public class AmicoInAttesa
{
    public string Username;
    public string Avatar;
}
