using UnityEngine;

/// <summary>
/// Base for stack-navigated sections. The initializer may receive any number of objects, including
/// none.
/// </summary>
public abstract class LazySection : MonoBehaviour
{
    public StackPageNavigationManager stackManager;
    public int[] separatorsVisibility = new int[8];
    public abstract void InitializeSection(params GameObject[] initializationData);

    public virtual void DisposeSection()
    {
        //nel caso ci segna variabili o observer vari
    }

    /// <summary>
    /// An override returning false blocks going back from this section.
    /// </summary>
    public virtual bool CanPerformBack()
    { return true; }

    public virtual void OnWillDisappear()
    { }

    public virtual void OnIsShown()
    { }
    //quando la sezione viene distrutto a seguito di un back
    public virtual void OnBack()
    { }
    //quando la sezione viene ricostruita dopo un back
    public virtual void OnRestore(LazySection actualSection = null)
    { }
}
