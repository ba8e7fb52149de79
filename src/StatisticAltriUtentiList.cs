/*
 * First statistics page, listing other users, plus the slide to a second page with one user's
 * statistics. The scroll list is built once from StatisticsSectionFSM's username list. Tapping a
 * row stores the name in the static selectedUsername, slides page one out and a fresh second page
 * in, swaps the back buttons, then requests that user's statistics. The back-to-page-one button
 * reverses the slide and destroys the second page. fmp is disabled for the length of each
 * transition.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;
using IxdeVik;
using Newtonsoft.Json.Linq;

public class StatisticAltriUtentiList : MonoBehaviour {

	public GameObject page0root;
	public GameObject page1rootPrefab;

	public GameObject scrollPrefab;
	public GameObject rowPrefab;

	GameObject page1root;
    PageUnoAltriLink pageUno;

	GameObject scrollGO;

    VerticalScrollBehaviour verticalScroll;

    public static string selectedUsername = string.Empty;

    public static StatisticAltriUtentiList instance;


    void Awake() {
        // Each Awake overwrites the static, so the most recently woken list is the one reachable
        // through instance.
        instance = this;
    }

    void OnEnable() {
        // The scroll is built only on the first enable, so the rows are not duplicated when the
        // page is shown again.
        if (scrollGO == null) {
            InitScroll();
        }
    }

	void InitScroll() {
		scrollGO = (GameObject)GameObject.Instantiate( scrollPrefab );
		scrollGO.transform.parent = page0root.transform;
		scrollGO.transform.localPosition = Vector3.down * 145;

		verticalScroll = scrollGO.GetComponent<VerticalScrollBehaviour>();

		List<OneColumnScrollRowCell> ccc = new List<OneColumnScrollRowCell>();
        foreach ( string otherUsername in StatisticsSectionFSM.instance.otherUsernames ) {
			GameObject row = (GameObject)GameObject.Instantiate( rowPrefab );
			row.GetComponentInChildren <tk2dTextMesh>().text = otherUsername;
			row.GetComponentInChildren <tk2dTextMesh>().Commit();
			row.GetComponentInChildren <CreatePlaneMeshClass>().GoDownloadAvatar(otherUsername);
			// Every row's button uses the same handler; the user who was tapped is read back from
			// the row label.
			row.GetComponentInChildren <ButtonBehaviour>().ClickButtonEvent += VaiAPaginaDue;

			ccc.Add( row.GetComponent <OneColumnScrollRowCell>() );
		}

        verticalScroll.DeactivateHiddenCells = false;
		verticalScroll.AutocorrectLimits = true;
		verticalScroll.InitializeScrollContent( ccc.ToArray(), false );
	}

	void VaiAPaginaDue( ButtonBehaviour arg1, TouchSample arg2) {
        GlobalManager.instance.fmp.enabled = false;
		// The name comes from the first text mesh under the button's parent, so the button must
		// share a parent with the username label.
		selectedUsername = arg1.transform.parent.GetComponentInChildren <tk2dTextMesh>().text; 
        StartCoroutine(VaiAPaginaDueIterator());
	}

    IEnumerator VaiAPaginaDueIterator() {
		List<IEnumerator> enums = new List<IEnumerator>();
		page1root = (GameObject)GameObject.Instantiate( page1rootPrefab );
		page1root.transform.parent = StatisticsSectionFSM.instance.mainRoot.transform;
		// The new page starts 1000 units to the right, and both pages move 1000 left in 0.5 s,
		// which leaves it where page one was.
		page1root.transform.localPosition = Vector3.right * 1000;
        pageUno = page1root.GetComponent<PageUnoAltriLink>();

        enums.Add( page0root.transform.MoveToLocalPosition(page0root.transform.localPosition + Vector3.left * 1000, 0.5f, new Interpolation( Interpolate.Linear )));
        enums.Add( page1root.transform.MoveToLocalPosition(page1root.transform.localPosition + Vector3.left * 1000, 0.5f, new Interpolation( Interpolate.Linear )));


        // The back button shrinks while the back-to-page-one button grows; the growing one gets an
        // extra 0.25 argument.
        enums.Add( StatisticsSectionFSM.instance.backButton.transform.LocalScaleTo(Vector3.zero, 0.25f, new Interpolation( Interpolate.Linear )));       
        enums.Add( StatisticsSectionFSM.instance.backToMainPageButton.transform.LocalScaleTo(Vector3.one, 0.25f, new Interpolation( Interpolate.Linear ), 0.25f));       

		yield return StartCoroutine(CoroutineUtils.RunParallel( this, enums.ToArray()));

        StatisticsSectionFSM.instance.backToMainPageButton.GetComponent <ButtonTransformEffects>().Setup(Vector3.one);
		// The handler is subscribed only after the animations finish. BackToPaginaUnoIterator
		// removes it again, so repeated visits do not stack handlers.
		StatisticsSectionFSM.instance.backToMainPageButton.ClickButtonEvent += BackToPaginaUno;

		InitPagina();
        GlobalManager.instance.fmp.enabled = true;
	}

	void InitPagina() {
        MMLib.instance.numbersService.GetStatisticsForUsername(GlobalManager.instance.sessionId, selectedUsername, HandleStatistics, null);
	}

    private void HandleStatistics(JObject jsonResponse)
    {
        pageUno.InitializeSection(jsonResponse, true);
    }

    public void BackToPaginaUno(ButtonBehaviour arg1, TouchSample arg2) {
        GlobalManager.instance.fmp.enabled = false;
		StartCoroutine(BackToPaginaUnoIterator());
	}

	IEnumerator BackToPaginaUnoIterator() {
		List<IEnumerator> enums = new List<IEnumerator>();

		
        enums.Add( page0root.transform.MoveToLocalPosition(page0root.transform.localPosition + Vector3.right * 1000, 0.5f, new Interpolation( Interpolate.Linear )));
        enums.Add( page1root.transform.MoveToLocalPosition(page1root.transform.localPosition + Vector3.right * 1000, 0.5f, new Interpolation( Interpolate.Linear )));

        enums.Add( StatisticsSectionFSM.instance.backButton.transform.LocalScaleTo(Vector3.one, 0.25f, new Interpolation( Interpolate.Linear ), 0.25f));
        enums.Add( StatisticsSectionFSM.instance.backToMainPageButton.transform.LocalScaleTo(Vector3.zero, 0.25f, new Interpolation( Interpolate.Linear )));
  
        

		yield return StartCoroutine(CoroutineUtils.RunParallel( this, enums.ToArray()));
		// The handler is unsubscribed before the page is destroyed; the next tap creates a new
		// page and subscribes again.
		StatisticsSectionFSM.instance.backToMainPageButton.ClickButtonEvent -= BackToPaginaUno;
		GameObject.Destroy( page1root );

        GlobalManager.instance.fmp.enabled = true;
	}
}
