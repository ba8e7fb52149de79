using UnityEngine;

/// <summary>
/// A MonoSingleton that is also a persistent dontdestroyonload gameobject
/// Cannot have multiple instances in scene (destroys new ones)
/// </summary>
public class PersistentSingletonRoot : MonoSingleton<PersistentSingletonRoot>
{
    private new void Awake()
    {
        // ensure there's no other instance
        if (Instance != this)
        {
            // A duplicate removes its whole GameObject, not only the component as the base setter
            // would.
            Destroy(gameObject);
            return;
        }

        base.Awake();
        DontDestroyOnLoad(transform.root);
    }
}
