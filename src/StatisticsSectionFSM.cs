/*
 * Builds a two-page statistics screen from two requests sent by InitializeStatisticsList. One is a
 * numbers-service call for stats, rating values and win-loss records; the other is a storage query
 * for the user's recent opponents. The storage callback sets otherUsernames and stato through the
 * static instance that Awake assigns, and the stats callback's coroutine waits on stato before
 * building anything. Once both requests have answered, it fills a rating graph, a scroll of stat
 * rows ending in the match history button, and a second-page list of win-loss records. switchPage
 * slides between the two pages.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using IxdeVik;

public class StatisticsSectionFSM : MonoBehaviour
{
    /// <summary>
    /// Set from statisticsValues in the coroutine, and its length sets how many stat rows are
    /// built.
    /// </summary>
    private int[] statsList;

    public GiraGira loading;
    public ButtonBehaviour matchHistory;
    public ButtonBehaviour backButton;
    public ButtonBehaviour backToMainPageButton;
    public DiagramLinearBehaviour graph;
	public tk2dSprite graphBackground;
	public StatisticRowCell cell;
	public GameObject sliceNero;

	public VerticalScrollBehaviour scroll;
	public OneColumnScrollBehaviour otherPageScroll;
	public Transform[] pagesRoots;
	public List<GameObject> instantiated = new List<GameObject>();
	public List<StatisticRowCell> statsTemp = new List<StatisticRowCell>();

	Vector3 mainScrollBackupPosition;
	Vector3 otherPageScrollBackupPosition;

	void Awake()
	{
		instance = this;
	}

	public void ClearList()
	{
		foreach (GameObject go in instantiated)
		{
			Destroy(go);
		}

		instantiated.Clear();
		statsTemp.Clear();
	}

	public static StatisticsSectionFSM instance;

	public int cellPoolSize = 30;

	public void InitializeStatisticsList()
	{
		graphBackground.scale = graphBackground.scale.CorrectByScreenRatioFixedHeight(new Vector2(768f, 1024f));
		MMLib.instance.numbersService.GetStatistics(GlobalManager.instance.sessionId, initializeCallback, initializeErrorCallback);

		var dbName = "TestDb";
		var collectionName = "Recent_Challenged_User_Collection";
		var key = "Username";
		var value = GlobalManager.instance.username;
		// Matches documents whose Username field equals the logged-in user's name.
		var q = com.shephertz.app42.paas.sdk.csharp.storage.QueryBuilder.Build(key, value, com.shephertz.app42.paas.sdk.csharp.storage.Operator.EQUALS);

		try
		{
			MMLib.instance.storageService.SetSessionId(GlobalManager.instance.sessionId);
		}
		catch (Exception e)
		{
			Debug.Log(e.ToString() + " - Should not happen");
		}

		// 0 means the recent-opponents query is still pending. initializeCallbackIterator waits
		// until its answer, success or failure, sets it to 1.
		instance.stato = 0;
		MMLib.instance.storageService.FindDocumentsByQuery(dbName, collectionName, q, new GetUserStatistics());
	}

	/// <summary>
	/// Writes only through the static instance, so Awake must have run before either callback
	/// fires.
	/// </summary>
	public class GetUserStatistics: com.shephertz.app42.paas.sdk.csharp.App42CallBack
	{
		public void OnSuccess(object response)
		{
			Debug.Log(response);

			com.shephertz.app42.paas.sdk.csharp.storage.Storage storageObj = (com.shephertz.app42.paas.sdk.csharp.storage.Storage)response;
			
			instance.otherUsernames = new List<string>();

			// Reads only the first returned document. Repeated names in its RecentArray are kept
			// once, in first-seen order, so [a, b, a] gives [a, b].
			ListaRecenti thisUserRecent = JsonConvert.DeserializeObject<ListaRecenti>(storageObj.GetJsonDocList()[0].jsonDoc);		

			if (thisUserRecent.RecentArray != null)
			{
				foreach (var recentUser in thisUserRecent.RecentArray)
				{
					if (!instance.otherUsernames.Contains(recentUser))
					{
						instance.otherUsernames.Add(recentUser);
					}
				}
			}

			instance.stato = 1;
		}

		/// <summary>
		/// No recent-opponents document (a player who never challenged anyone) or no answer: the
		/// pages are built with no opponents.
		/// </summary>
		public void OnException(Exception e)
		{
			Debug.Log(e.ToString());
			instance.otherUsernames = new List<string>();
			instance.stato = 1;
		}
	}

	/// <summary>
	/// The serializer and the top-level dictionary are kept in fields because the coroutine parses
	/// the Success payload with them later. Null JSON values are skipped.
	/// </summary>
	void initializeCallback(JObject jsonResponse)
    {
		deserializer = new JsonSerializer()
		{
			NullValueHandling = NullValueHandling.Ignore
		};

        responseRoot = deserializer.Deserialize<Dictionary<string, object>>(jsonResponse.CreateReader());
        StartCoroutine(initializeCallbackIterator());
    }

	public int stato = 0;
	public List<string> otherUsernames = null;
	public GameObject mainRoot;

	Dictionary<string, object> responseRoot;
	JsonSerializer deserializer;
	int[] statisticsValues;
	int[] rawGraphValues;
	Dictionary<string, string>[] matchHistoryValues;

	IEnumerator initializeCallbackIterator()
	{
		while (instance.stato == 0)
		{
			yield return null;
		}

		#region pars

        if (responseRoot.ContainsKey("Success"))
        {
            JObject responseData = (JObject)responseRoot["Success"];
            Dictionary<string, object> deserialized = deserializer.Deserialize<Dictionary<string, object>>(responseData.CreateReader());

			statisticsValues = deserializer.Deserialize<int[]>(((JArray)deserialized["BasicStatisticValues"]).CreateReader());
			rawGraphValues = deserializer.Deserialize<int[]>(((JArray)deserialized["RatingValues"]).CreateReader());
			matchHistoryValues = deserializer.Deserialize<Dictionary<string, string>[]>(((JArray)deserialized["WinLoss"]).CreateReader());
        }
		#endregion
		Destroy(loading.gameObject);
		this.statsList = statisticsValues;

		// Old rows are destroyed before new ones are built, and the collection and asset unload
		// follow so the released objects can be reclaimed.
		ClearList();
		GC.Collect(0);
		Resources.UnloadUnusedAssets();
		
		// Each rating becomes a point whose x is its index, so [1200, 1250] gives (0, 1200) and
		// (1, 1250).
		var graphData = new Vector2[rawGraphValues.Length];
		for (int i = 0; i < graphData.Length; i++)
		{
			graphData[i] = new Vector2(i, rawGraphValues[i]);
		}

		// World width of the orthographic view is its height (2 × size) times the aspect ratio.
		// With size 512 on a 768 by 1024 screen, width is 1024 × 0.75 = 768, and the graph box
		// gets 728.
		var width = Camera.main.orthographicSize * 2 * ((float)Screen.width / (float)Screen.height);
		graph.boxSize = new Vector3(width - 40, graph.boxSize.y, graph.boxSize.z);

		graph.SetPointsValues(graphData);
		graph.Build();

		matchHistory.ClickButtonEvent += (arg1, arg2) => 
		{
			SoundEffectManager.instance.Play(Audio.Button);
			StartCoroutine(switchPage(1)); 
        };

		var scrollContents = new List<OneColumnScrollRowCell>();
		for (int i = 0; i < statsList.Length; i++)
		{
			var statsCell = Instantiate(cell) as StatisticRowCell;
			scrollContents.Add(statsCell);

			statsCell.Title = ("STAT_" + i).t();
			statsCell.StatisticValue = string.Empty + statisticsValues[i];

			statsCell.positionInList = i;

			// The last stat row gets 10 extra height, directly above the match history row that is
			// appended after the loop.
			if (i == statsList.Length - 1)
			{
				statsCell.cellHeight += 10;
			}
		}

		// The match history button is itself a scroll row, placed after all stat rows with a fixed
		// height of 90.
		var matchHistoryCell = matchHistory.GetComponent<OneColumnScrollRowCell>();
		matchHistoryCell.cellHeight = 90;
		matchHistoryCell.positionInList = scrollContents.Count;
		scrollContents.Add(matchHistoryCell);

		scroll.AutocorrectLimits = true;
		scroll.InitializeScrollContent(scrollContents.ToArray());

		var page2Contents = new List<OneColumnScrollRowCell>();

		// Each record needs the keys U, W and L. For {U: name, W: 3, L: 1}, the title is name and
		// the value is "3 - 1".
		for (int i = 0; i < matchHistoryValues.Length; i++)
		{
			var content = Instantiate(cell) as StatisticRowCell;
			content.Title = matchHistoryValues[i]["U"];
			content.StatisticValue = matchHistoryValues[i]["W"] + " - " + matchHistoryValues[i]["L"];
			page2Contents.Add(content);
		}

		otherPageScroll.InitializeScrollContent(page2Contents.ToArray(), 30);

		// Re-enables GlobalManager's fmp only after both pages are built, and
		// initializeErrorCallback does the same on failure.
		GlobalManager.instance.fmp.enabled = true;
	}

	private void SwitchPage0Button (ButtonBehaviour arg1, TouchSample arg2)
	{
		SoundEffectManager.instance.Play(Audio.ButtonBack);
		StartCoroutine(switchPage(0));
	}

	/// <summary>
	/// Code 9999 turns off auto-login, enables this object's FingerManagerEvolution and shows the
	/// alert keyed NO_INTERNET_CONNECTION, whose confirm action loads scene 0. Every code
	/// re-enables fmp.
	/// </summary>
	private void initializeErrorCallback(int code, string description)
	{
		if (code == 9999)
		{
			PlayerPrefsManager.autoLogin = false;
			var fme = GetComponent<FingerManagerEvolution>();

			fme.enabled = true;

			PopupConferma.initAcknowledgeAlert(transform, "NO_INTERNET_CONNECTION".t(), true,
				() =>
				{
					Application.LoadLevel(0);
				}, -50f);
		}

		GlobalManager.instance.fmp.enabled = true;
	}

	/// <summary>
	/// For page 1, pages[0] moves to pages[1]'s position with x negated and pages[1] takes
	/// pages[0]'s spot. For page 0, pages[0] returns to x = 0 and pages[1] goes to pages[0]'s x
	/// negated. With the pages at 0 and 800, page 1 gives -800 and 0, and page 0 gives 0 and 800
	/// again.
	/// </summary>
	private IEnumerator switchPage(int page)
	{
		if (changingPage)
			yield break;

		changingPage = true;

		var switchDuration = 0.5f;

		if (page == 1)
		{
			Vector3 otherPageEndPos = pagesRoots[0].localPosition;

			Vector3 endPos = pagesRoots[1].localPosition;
			endPos.x *= -1;

			// The incoming button grows during the second half of the 0.5 s while the outgoing one
			// shrinks during the first half.
			yield return StartCoroutine(CoroutineUtils.RunParallel
				(
					this, 
					pagesRoots[0].MoveToLocalPosition(endPos, switchDuration),
					pagesRoots[1].MoveToLocalPosition(otherPageEndPos, switchDuration),
					backToMainPageButton.transform.LocalScaleTo(Vector3.one, switchDuration/2, delay: switchDuration/2),
					backButton.transform.LocalScaleTo(Vector3.zero, switchDuration/2)
				));
		}
		else
		{
			Vector3 otherPageEndPos = pagesRoots[0].localPosition;
			otherPageEndPos.x *= -1;

			Vector3 endPos = pagesRoots[0].localPosition;
			endPos.x = 0;

			yield return StartCoroutine(CoroutineUtils.RunParallel
				(
					this, 
					pagesRoots[0].MoveToLocalPosition(endPos, switchDuration),
					pagesRoots[1].MoveToLocalPosition(otherPageEndPos, switchDuration),
					backButton.transform.LocalScaleTo(Vector3.one, switchDuration/2, delay: switchDuration/2),
					backToMainPageButton.transform.LocalScaleTo(Vector3.zero, switchDuration/2)
				));
		}

		changingPage = false;

		// The return handler is attached on arriving at page 1 and detached on returning to page
		// 0, so it is subscribed once per visit.
		if (page == 1)
		{
			backToMainPageButton.ClickButtonEvent += SwitchPage0Button;
		}

		if (page == 0)
		{
			backToMainPageButton.ClickButtonEvent -= SwitchPage0Button;
		}
	}

	/// <summary>
	/// While this is true, switchPage requests are ignored.
	/// </summary>
	bool changingPage = false;
}
