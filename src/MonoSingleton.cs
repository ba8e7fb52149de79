/*
 * Gives each subclass T one shared component, reachable through Instance. The getter returns the
 * cached instance, or else adopts the single T found in the scene, or else creates one when T
 * carries AutoInstantiateAttribute, and otherwise throws. Creation either instantiates a prefab
 * resource or adds the component to a named or new GameObject. Awake registers each new component
 * through the protected setter, which keeps the first and destroys later duplicates, and OnDestroy
 * clears the cache only for the registered instance.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// MonoBehaviour Singleton
/// Takes an already assigned component instance or one that is
/// actually instantiated in a scene (if there's just one).
/// This means that:
/// * You should NEVER instantiate with new(), use AddComponent
/// * You can have a gameobject exclusively for one component
/// * You can have a MonoSingleton as part of another singleton
/// </summary>
/// <typeparam name="T">The concrete class</typeparam>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private const string ERROR_STRING = "No GameObject with {0} singleton component in scene.\n" +
        "Add {0} to an active GameObject in scene or use the [AutoInstantiate] attribute";

    protected static T instance;
    public static T Instance 
    { 
        get
        {
            if (instance == null)
            {
                // The scene is searched only when nothing is cached.
                Object[] objects = FindObjectsOfType(typeof(T));

                if (objects.Length == 0)
                {

                    var attributes = typeof(T).GetCustomAttributes(typeof(AutoInstantiateAttribute), false);
                    if (attributes.Length > 0)
                    {
                        var instantiate = attributes[0] as AutoInstantiateAttribute;
                        try
                        {
                            if (!string.IsNullOrEmpty(instantiate.FromPrefabResource))
                            {
                                var loaded = Resources.Load(instantiate.FromPrefabResource, typeof(T));
                                // When loading or instantiating fails, prefab is null and creation
                                // falls through to the GameObject path below.
                                var prefab = loaded != null ? Instantiate(loaded) as T : null;
                                Instance = prefab;
                                if (prefab != null)
                                {
                                    return instance;
                                }
                            }


                            var attachTo = string.IsNullOrEmpty(instantiate.AttachTo) ? null : GameObject.Find(instantiate.AttachTo);
                            // Uses the GameObject named AttachTo when it is found. Otherwise a new
                            // GameObject is made, named after AttachTo or, when that is null,
                            // after the type.
                            var result = (attachTo ?? new GameObject(instantiate.AttachTo ?? typeof(T).Name)).AddComponent<T>();
                            instance = result;
                            return result;
                        }
                        finally
                        {
                            // The finally block runs after either return above, so parenting and
                            // persistence apply to whichever instance was created. A missing
                            // parent GameObject is created with that name.
                            if (!string.IsNullOrEmpty(instantiate.WithParent))
                            {
                                var parent = GameObject.Find(instantiate.WithParent);
                                instance.transform.parent = (parent ?? new GameObject(instantiate.WithParent)).transform;
                            }

                            if (instantiate.DontDestroyOnLoad)
                            {
                                // Marking the root keeps the whole hierarchy, parent included,
                                // across scene loads.
                                DontDestroyOnLoad(instance.transform.root);
                            }
                        }
                    }

                    // Reached only when no T exists in the scene and T has no
                    // AutoInstantiateAttribute.
                    throw new UnassignedReferenceException(string.Format(ERROR_STRING, typeof(T).Name));
                }
                // With several candidates, the first one returned is used and the others remain; a
                // warning lists their names.
                if (objects.Length != 1)
                {
                    var objectArray = objects.Select(t => t.name).ToArray();
                    Debug.LogWarning(string.Format("Multiple {0} in scene: {1}", typeof(T).Name, string.Join(", ", objectArray)));
                }
                var found = objects[0] as T;
                instance = found;
                return found;
            }

            return instance;
        }

        protected set
        {
            // Null clears the slot, and the first non-null value fills it. A different later value
            // is logged and its component destroyed, while assigning the current instance again
            // does nothing.
            if (value == null || instance == null) instance = value; // assign if we have no instance
            else if(instance != value) 
            {
                Debug.LogWarning(string.Format("Multiple {0} in scene: {1}, {2}", typeof(T).Name, instance, value));
                Destroy(value);
            }

        }
    }

    protected void Awake()
    {
        Instance = this as T;
    }

    protected void OnDestroy()
    {
        // Only the registered instance clears the slot, so destroying a rejected duplicate leaves
        // it intact.
        if(instance == this) Instance = null;
    }
}
