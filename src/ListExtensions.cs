using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public static class ListExtensions {
    /// <summary>Random item of a list</summary>
    /// <typeparam name="T">Type of the list</typeparam>
    /// <param name="l">list of item</param>
    /// <returns>Return the a random item from the list</returns>
    /// <example>
    /// var equippedSkin = skins.Where(s => s.Value.equipped).Values.ToList().PickRandomItem();
    /// </example>
    public static T PickRandomItem<T>(this List<T> l) {
        // Throws on an empty list because index 0 is then out of range.
        return l[Random.Range(0, l.Count)];
    }

    /// <summary>Random item of a list</summary>
    /// <typeparam name="T">Type of the list</typeparam>
    /// <param name="a">Array of item</param>
    /// <returns>Return the a random item from the list</returns>
    /// <example>
    /// this.fillerAnimation.PickRandomItem();
    /// </example>
    public static T PickRandomItem<T>(this T[] a) {
        return a[Random.Range(0, a.Length)];
    }

    // http://forum.unity3d.com/threads/List-shuffle-functions.125295/
    public static void Shuffle<T>(this IList<T> list, System.Random rng = null) {
        // Shuffles in place, unlike LinqExtension.Shuffle which returns a copy; pass a seeded rng
        // for a repeatable order.
        if (rng == null) {
            rng = new System.Random();
        }
        var n = list.Count;
        while (n > 1) {
            n--;
            var k = rng.Next(n + 1);
            var value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    public static T GetNamed<T>(this List<T> list, string name) where T : MonoBehaviour {
        // Matches the object's name; null when none matches.
        return list.Where(g => g.name == name).FirstOrDefault();
    }

    public static T GetTyped<M, T>(this List<M> list) where M : class where T : class {
        // Exact runtime type only; subclasses of T are not matched.
        return list.Where(g => g.GetType() == typeof(T)).FirstOrDefault() as T;
    }
}
