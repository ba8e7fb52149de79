/*
 * Keeps a stack of LazySection pages and animates pushes and pops between three anchor transforms.
 * A page is parented to an anchor and its local position is tweened to zero, so the reparenting
 * decides where it slides from and to. The working flag lets only one transition run at a time,
 * and fme is off while one runs. Each page's separatorsVisibility drives the separators' alpha,
 * and back and backToMainPageButton swap colliders and scale as the stack leaves or returns to the
 * root.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StackPageNavigationManager : MonoBehaviour {

	/// <summary>
	/// Each value indexes pagePostions, which must hold the past, present and future anchors in
	/// this order.
	/// </summary>
	public enum PagePosition : int
	{
		past = 0,
		present = 1,
		future = 2
	}

	public GameObject back;

	public GameObject backToMainPageButton;

	public FingerManagerEvolution fme;

	List<LazySection> pageStack;

	public LazySection rootPage;

	//if new, should be initialized in scene configuration
	public tk2dBaseSprite[] separators;

	public Transform[] pagePostions;

	public bool initializeRootPage = true;

	public float separatorAnimationDuration = 0.2f;

	private bool working = false;

	private int actualEditorState;
	private bool editorOriginSet;
	private Vector3 editorOrigin;

	public event System.Action<LazySection> NextSectionInstantiated;

	public int StackSize{get{return pageStack.Count;}}

	public LazySection RootPage{get{return rootPage;}}
	public LazySection ActualPage{get{return pageStack[pageStack.Count-1];}}

	public bool KeepBackButtonOnMainpage{get;set;}
	public bool SkipSeparatorAnimation{get;set;}

	/// <summary>
	/// Each entry is used directly as an alpha, 0 hiding and 1 showing a separator; anything beyond
	/// the shorter of the two arrays is left alone.
	/// </summary>
	public void SnapToSeparatorVisibility(int[] configuration){

		for (int i = 0; i < separators.Length && i < configuration.Length; i++) {
			Color newAlpha = separators [i].color;
			newAlpha.a = configuration[i];

			separators[i].color = newAlpha;
		}

	}

	void Start(){

		// The stack is created here with the root as its bottom entry, so ActualPage and the push
		// and pop methods need Start to have run.
		pageStack = new List<LazySection> (); 

		if(initializeRootPage){
			rootPage.stackManager = this;
			rootPage.InitializeSection(new GameObject[]{backToMainPageButton});
		}
		pageStack.Add (rootPage);

		SnapToSeparatorVisibility (rootPage.separatorsVisibility);
	}


	private IEnumerator setSeparatorsVisibility(int[] combination, float duration, float delay){

		List<IEnumerator> tweens =  new List<IEnumerator> ();

		for (int i = 0; i < combination.Length && i < separators.Length; i++) {
			// Every separator fades from its current alpha to its target over the same duration,
			// all in parallel.
			tweens.Add(separators[i].LerpAlpha(duration, separators[i].color.a, (float)combination[i], new Interpolation(Interpolate.EaseInCirc)));
		}
		
		yield return StartCoroutine (CoroutineUtils.RunParallel (this, tweens));

	}

	/// <summary>
	/// False means a transition is running; true only means the push coroutine was started.
	/// </summary>
	public bool InstantiateAndPushPage(LazySection pagePrefab){

		if (working)
			return false;

		StartCoroutine (InstantiateAndPushPageCoroutine (pagePrefab));


		

		return true;
	}

	public IEnumerator InstantiateAndPushPageCoroutine(LazySection pagePrefab, System.Action<LazySection> afterInitFunc = null){
		if (working)
			yield break;



		// The copy waits at the future anchor and is initialised there. It is then handed to
		// NextSectionInstantiated listeners and afterInitFunc before the slide begins.
		LazySection nextPage = Instantiate(pagePrefab) as LazySection;
		
		//instanciate new page and place it for push
		nextPage.transform.parent = pagePostions[(int)StackPageNavigationManager.PagePosition.future]; // this is to avoid getting loading bottle neck
		nextPage.transform.localPosition = Vector3.zero;
		
		
		nextPage.stackManager = this;
		nextPage.InitializeSection(new GameObject[]{backToMainPageButton});

		if(NextSectionInstantiated!=null){
			NextSectionInstantiated(nextPage);
		}

		if (afterInitFunc != null)
		{
			afterInitFunc(nextPage);
		}

		yield return StartCoroutine (PushPageCoroutine (nextPage));

	}

	/// <summary>
	/// With adjustPostion false, the page keeps its place and slides from wherever it is onto the
	/// present anchor.
	/// </summary>
	public void PushPage(LazySection page, bool adjustPostion = true){

		if (adjustPostion) {
			page.transform.parent = pagePostions [(int)StackPageNavigationManager.PagePosition.future];
			page.transform.localPosition = Vector3.zero;
		}


		StartCoroutine (PushPageCoroutine (page));
	}

	public IEnumerator PushPageCoroutine(LazySection page){
		
		if (working)
			yield break;
		
		working = true;
		
		float switchDuration = 0.5f;

		if (fme != null) {fme.enabled = false;}

		
		LazySection actualPage = ActualPage;
		// The new page is pushed before the animation, so ActualPage already returns it during the
		// transition.
		pageStack.Add( page );
		
		actualPage.OnWillDisappear();


		//hiding separators
		if (!SkipSeparatorAnimation) {
			yield return StartCoroutine (setSeparatorsVisibility (page.separatorsVisibility, separatorAnimationDuration, 0.0f));
		}

		page.transform.parent = pagePostions [(int)StackPageNavigationManager.PagePosition.present];
		actualPage.transform.parent = pagePostions [(int)StackPageNavigationManager.PagePosition.past];
		
		
		backToMainPageButton.collider.enabled = true;
		back.collider.enabled = false;
		
		//prepraring sections for animations
		
		//vertical movement
		IEnumerator conditionalEnumerator;
		// A count of 2 means the first push from the root, so back is scaled to zero. On deeper
		// pushes the zero-scale tween targets backToMainPageButton instead, alongside its tween to
		// one.
		if (pageStack.Count == 2)
		{
			conditionalEnumerator = back.transform.LocalScaleTo(Vector3.zero, switchDuration / 2.0f);
		}else{
			conditionalEnumerator = backToMainPageButton.transform.LocalScaleTo(Vector3.zero, switchDuration / 2.0f);
		}
		
		
		//animation and poping
		yield return StartCoroutine( CoroutineUtils.RunParallel(this,
		                   page.transform.MoveToLocalPosition(Vector3.zero, switchDuration),
		                   actualPage.transform.MoveToLocalPosition(Vector3.zero, switchDuration),
		                   backToMainPageButton.transform.LocalScaleTo(Vector3.one, switchDuration / 2.0f, new Interpolation(Interpolate.Linear), switchDuration / 2.0f),
		                   conditionalEnumerator
		                   ));
		
		page.OnIsShown();

		if (fme != null) {fme.enabled = true;}
		
		working=false;
	}

	public bool PopPage(){
		// Refuses while busy or at the root. A true result can still end without a pop when the
		// top page's CanPerformBack returns false.
		if(working || pageStack.Count == 1){
			return false;
		}
		

		StartCoroutine(PopPageCoroutine(1));
		return true;
	}

	/// <summary>
	/// rangeSize must be less than StackSize so a page is left to show. For a stack of root, A, B
	/// and C, a range of 2 removes C and B and shows A.
	/// </summary>
	public void PopPageRange(int rangeSize){
		StartCoroutine (PopPageCoroutine (rangeSize));
	}

	public IEnumerator PopPageCoroutine(int pagesToPop = 1){
		if(working || pageStack.Count == 1){
			yield break;
		}
		
		
		//checking and blocking popp action
		LazySection actualPage = pageStack[pageStack.Count - 1];
		if(!actualPage.CanPerformBack()){yield break;}
		working = true;
		
		float switchDuration = 0.5f;


		if (fme != null) {fme.enabled = false;}

		
		//reparenting
		
		
		while (pagesToPop >0) {
			pageStack.RemoveAt(pageStack.Count - 1);
			pagesToPop--;
		}
		
		// Only the page that was on top slides out. It receives OnBack, is handed to OnRestore of
		// the page now shown, and is then disposed and destroyed.
		LazySection nextPage = pageStack[pageStack.Count - 1];
		
		
		
		actualPage.transform.parent = pagePostions [(int)StackPageNavigationManager.PagePosition.future];
		nextPage.transform.parent = pagePostions [(int)StackPageNavigationManager.PagePosition.present];
		
		actualPage.OnBack ();
		
		
		
		//vertical animation
		IEnumerator conditionalEnumerator = backToMainPageButton.transform.LocalScaleTo (Vector3.one, switchDuration / 2.0f, new Interpolation(Interpolate.Linear), switchDuration / 2.0f);
		
		if (pageStack.Count == 1 && !KeepBackButtonOnMainpage)
		{
			backToMainPageButton.collider.enabled = false;
			back.collider.enabled = true;
			conditionalEnumerator = back.transform.LocalScaleTo (Vector3.one, switchDuration / 2.0f, new Interpolation(Interpolate.Linear), switchDuration / 2.0f);
		}
		
		yield return StartCoroutine (CoroutineUtils.RunParallel (this,
		                                                         actualPage.transform.MoveToLocalPosition (Vector3.zero, switchDuration),
		                                                         nextPage.transform.MoveToLocalPosition (Vector3.zero, switchDuration),
		                                                         conditionalEnumerator,
		                                                         backToMainPageButton.transform.LocalScaleTo (Vector3.zero, switchDuration / 2.0f)
		));


		if(back != null && back.GetComponent<ButtonTransformEffects>() != null) {
			back.GetComponent<ButtonTransformEffects>().Setup(Vector3.one);}

		if(backToMainPageButton != null && backToMainPageButton.GetComponent<ButtonTransformEffects>() != null) {
			backToMainPageButton.GetComponent<ButtonTransformEffects>().Setup(Vector3.one);}

		if (!SkipSeparatorAnimation) {
			yield return StartCoroutine (setSeparatorsVisibility (nextPage.separatorsVisibility, separatorAnimationDuration, 0.0f));
		}
		
		
		nextPage.OnRestore (actualPage);

		actualPage.DisposeSection ();
		
		Destroy (actualPage.gameObject);

		if (fme != null) {fme.enabled = true;}
		
		working = false;
	}

	/// <summary>
	/// Destroys every page below the current one, the root included. The current page becomes the
	/// only entry, so PopPage then returns false.
	/// </summary>
	public void DestroyAllPagesButActual(){
		LazySection actual = ActualPage;
		pageStack.RemoveAt (pageStack.Count - 1);
		while (pageStack.Count > 0) {
			LazySection page = pageStack[pageStack.Count-1];
			pageStack.RemoveAt (pageStack.Count-1);

			Destroy(page.gameObject);
		}

		pageStack.Add (actual);

	}
	//EDITOR UTILS

	[ContextMenu("Set Separator Configuration")]
	private void editor_SetSeparatorConfiguration ()
	{
		if (rootPage != null){
			SnapToSeparatorVisibility (rootPage.separatorsVisibility);
		}
	}

}
