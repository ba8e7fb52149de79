/*
 * Picks random elements, shuffles, enumerates subsets, rotates and finds extremes over sequences.
 * Random methods shuffle a copy using UnityEngine.Random, whose integer Range excludes the upper
 * bound, so the input keeps its order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Calneza.Extensions.Zallanor {
    public static class LinqExtension {
        public static T RandomElement<T>(this IEnumerable<T> list) {
            var shuffled = list.ToArray();

            // An empty sequence gives Range(0, 0), which returns 0, and indexing the empty array
            // then throws.
            return shuffled[Random.Range(0, shuffled.Length)];
        }

        public static T[] Shuffle<T>(this IEnumerable<T> array) {
            if (array == null) {
                return null;
            }
            var shuffled = array.ToArray();
            // Fisher–Yates: each slot draws from the unplaced tail [slot, Length); for 3 items
            // slot 0 picks among 3 and slot 1 among 2.
            foreach (var slot in Enumerable.Range(0, shuffled.Length)) {
                var index = Random.Range(slot, shuffled.Length);

                // Swap
                var temp = shuffled[slot];
                shuffled[slot] = shuffled[index];
                shuffled[index] = temp;
            }
            return shuffled;
        }

        public static List<int> ShuffleInt(this List<int> array) {
            if (array == null) {
                return null;
            }
            // Same shuffle as Shuffle, done on a List copy.
            var shuffled = array.ToList();
            foreach (var slot in Enumerable.Range(0, shuffled.Count)) {
                var index = Random.Range(slot, shuffled.Count);

                // Swap
                var temp = shuffled[slot];
                shuffled[slot] = shuffled[index];
                shuffled[index] = temp;
            }
            return shuffled;
        }

        public static T[] RandomElements<T>(this IEnumerable<T> array, int number) {
            if (array == null) {
                return null;
            }
            var source = array.ToArray();
            // Asking 5 from 3 elements returns all 3, shuffled.
            number = Mathf.Min(number, source.Length);
            if (source.Length == 0) return source;
            // Only the first number slots are filled from the rest, which gives a pick without
            // repetition.
            foreach (var slot in Enumerable.Range(0, number)) {
                var index = Random.Range(slot, source.Length);
                // Swap
                var temp = source[slot];
                source[slot] = source[index];
                source[index] = temp;
            }

            return source.Take(number).ToArray();
        }

        public static IEnumerable<IEnumerable<T>> PartitionSet<T>(this IEnumerable<T> source) {
            var list = source.ToList();
            int length = list.Count;
            // Count runs over 2^n bitmasks; count 5 (binary 101) over [a,b,c] yields {a,c}, and
            // count 0 the empty set.
            var max = (int) Mathf.Pow(2, list.Count);

            for (var count = 0; count < max; count++) {
                var subset = new List<T>();

                for (uint rs = 0; rs < length; rs++)
                    if ((count & (1 << (int) rs)) > 0)
                        subset.Add(list[(int) rs]);

                yield return subset;
            }
        }

        public static IEnumerable<T> Rotate<T>(this IEnumerable<T> src, int n) {
            // Rotating [1,2,3,4] by 1 gives [2,3,4,1].
            return src.Skip(n).Concat(src.Take(n));
        }

        public static T SingleOrDefaultIfMultiple<T>(this IEnumerable<T> source, Func<T, bool> pred = null) {
            var results = pred != null ? source.Where(pred).ToArray() : source.ToArray();
            // Gives default(T) both when nothing matches and when several do.
            return results.Length == 1 ? results[0] : default(T);
        }

        public static T Highest<T>(this IEnumerable<T> source, Func<T, int> comp) {
            // Ties keep the earlier element; an empty source makes Aggregate throw.
            return source.Aggregate((best, curr) => comp(best).CompareTo(comp(curr)) >= 0 ? best : curr);
        }

        public static T Lowest<T>(this IEnumerable<T> source, Func<T, int> comp) {
            // As in Highest, the first of equal lowest keys wins.
            return source.Aggregate((best, curr) => comp(best).CompareTo(comp(curr)) <= 0 ? best : curr);
        }
    }
}
