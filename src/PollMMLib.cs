/*
 * Configures MMLib, then requests the challenge list every 30 seconds, scheduling the next request
 * only after the previous one succeeds or fails, and shows the success and error counts as two GUI
 * buttons.
 */
using System.Collections;
using UnityEngine;

public class PollMMLIB : MonoBehaviour {
	void Start () {
	    IxdeVik.MMLib.Configure("YOUR_API_KEY", "YOUR_SECRET_KEY", null);
        Poll();
    }
	
    private void Poll () {
        StartCoroutine(PollIterator());
    }

    private int errori, giuste;

    IEnumerator PollIterator () {
        yield return new WaitForSeconds(30);
        IxdeVik.MMLib.instance.numbersService.GetChallenges("YOUR_SESSION_ID", (jobj) =>
        {
            giuste++;
            Poll();
        }, (i, e) =>
        {
            errori++;
            Poll();
        });
    }

    void OnGUI () {
        GUILayout.BeginVertical();
        GUILayout.Button(giuste + " OK ");
        GUILayout.Button(errori + " 400 ");
        GUILayout.EndVertical();
    }
}
