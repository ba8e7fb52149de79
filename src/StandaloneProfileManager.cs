/*
 * Overlay showing another user's statistics. Init asks the numbers service for that user's data
 * and retries every two seconds on failure. It slides the root down from 1000 units above and
 * disables touch input in the object beneath it. Closing slides the overlay back up, restores that
 * input and destroys the overlay.
 */
using System.Collections;
using UnityEngine;

using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;
using IxdeVik;
using Newtonsoft.Json.Linq;

public class StandaloneProfileManager : MonoBehaviour
{

    public GameObject paginaUno;
    PageUnoAltriLink page;

    public ButtonBehaviour closeButton;
    public ButtonBehaviour backButton;

    public Transform root;
    bool riabilitaFMP;
    GameObject goToEnable;
    public GameObject[] maschere;

    public void Init(string username, GameObject toEnable, bool riabilitaFMP, bool fmpNow = false)
    {
        // Both are kept for the close path, which restores fmp to this value and re-enables input
        // under toEnable; toEnable must not be null.
        this.riabilitaFMP = riabilitaFMP;
        this.goToEnable = toEnable;

        string DATABASE_NAME = "TestDb";
        string COLLECTION_NAME = "Recent_Challenged_User_Collection";
        string key = "Username";
        string value = username;

        Query q = QueryBuilder.Build(key, value, Operator.EQUALS);
        // On failure the request alone is asked again, after a pause; an answer that comes after
        // the overlay is closed is dropped.
        System.Action chiedi = null;
        chiedi = delegate {
            MMLib.instance.numbersService.GetStatisticsForUsername(GlobalManager.instance.sessionId, username, 
                delegate(JObject obj) {
                    if (this != null)
                        page.InitializeSection(obj, fmpNow);
                }, 
                delegate(int i, string e) {
                    if (this != null)
                        StartCoroutine(Riprova(chiedi));
                });
        };
        chiedi();
       

        this.page = GetComponent<PageUnoAltriLink>();

        if ( root != null ) {
            root.localPosition = Vector3.up * 1000;
        }
        // Shared static that the list also sets when one of its rows is tapped.
        StatisticAltriUtentiList.selectedUsername = username;
        if ( root != null ) {
            StartCoroutine(root.MoveToLocalPosition(Vector3.zero, 0.5f, new Interpolation(Interpolate.Linear)));
        }

        if ( closeButton != null ) {
            closeButton.ClickButtonEvent += HandleClickButtonEvent;
        }
        if ( goToEnable.GetComponentInChildren <FingerManagerEvolution>() != null ) {
            goToEnable.GetComponentInChildren<FingerManagerEvolution>().enabled = false;    
        }
        // fmp follows fmpNow while the overlay is open, and the same flag is passed to the page
        // when the data arrives.
        GlobalManager.instance.fmp.enabled = fmpNow;
    }

    IEnumerator Riprova(System.Action chiedi)
    {
        yield return new WaitForSeconds(2f);
        chiedi();
    }

    void HandleClickButtonEvent (ButtonBehaviour arg1, TouchSample arg2)
    {
        StartCoroutine(HandleClickButtonEventIterator());
    }

    IEnumerator HandleClickButtonEventIterator() {

        // Waits for the slide out to finish before giving input back and destroying the object, so
        // the overlay never vanishes mid-animation.
        yield return StartCoroutine(root.MoveToLocalPosition(Vector3.up * 1000, 0.5f, new Interpolation(Interpolate.Linear)));

        if (goToEnable.GetComponentInChildren <FingerManagerEvolution> () != null) {
            goToEnable.GetComponentInChildren<FingerManagerEvolution> ().enabled = true;	
        }
        GlobalManager.instance.fmp.enabled = riabilitaFMP;
        Destroy(gameObject);
    }

    /// <summary>
    /// Turns on every object in maschere; neither Init nor the close path touches them.
    /// </summary>
    public void AttivaMaschere() {
        foreach ( GameObject go in maschere ) {
            go.SetActive(true);
        }
    }
}
