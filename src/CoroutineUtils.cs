/*
 * Composes Unity coroutines: running several at once and waiting for all of them or for the first
 * to end, running them in order, and waiting seconds measured by frame deltas. Parallel runs share
 * a bool array; ParallelWrapper sets an index's flag once its coroutine ends, and the caller polls
 * the array each frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class CoroutineUtils {
    public static IEnumerator RunParallel(this MonoBehaviour mb, params IEnumerator[] enumerators) {
        var finished = new bool[enumerators.Length];
        for (var i = 0; i < enumerators.Length; i++) {
            mb.StartCoroutine(ParallelWrapper(mb, enumerators[i], i, finished));
        }

        // Null entries and an empty array count as done at once, since their flags are set
        // immediately or absent.
        while (Array.Exists(finished, b => !b)) {
            yield return null;
        }
    }

    public static IEnumerator RunParallel(this MonoBehaviour mb, List<IEnumerator> enumerators) {
        yield return mb.StartCoroutine(mb.RunParallel(enumerators.ToArray()));
    }

    public static IEnumerator RunSequential(this MonoBehaviour mb, params IEnumerator[] enumerators) {
        // Nulls are skipped; each entry starts only after the previous one ends.
        foreach (var enumerator in enumerators) {
            if (enumerator != null) {
                yield return mb.StartCoroutine(enumerator);
            }
        }
    }

    public static IEnumerator RunSequential(this MonoBehaviour mb, List<IEnumerator> enumerators) {
        yield return mb.StartCoroutine(mb.RunSequential(enumerators.ToArray()));
    }

    /// <summary>
    /// Returns as soon as any one finishes, and the others end at their next step; it needs at
    /// least one enumerator, since with none no flag is ever set.
    /// </summary>
    public static IEnumerator RunParallelAsapReturn(this MonoBehaviour mb, params IEnumerator[] enumerators) {
        var finished = new bool[enumerators.Length];
        for (var i = 0; i < enumerators.Length; i++) {
            // A null entry goes straight to setting its flag, so it ends the whole run at once.
            mb.StartCoroutine(ParallelWrapper(mb, enumerators[i] == null ? null : UntilAnyFinished(enumerators[i], finished), i, finished));
        }

        while (!finished.Contains(true)) {
            yield return null;
        }
    }

    private static IEnumerator UntilAnyFinished(IEnumerator enumerator, bool[] finished) {
        // Steps the enumerator by hand so the flag check comes before every MoveNext.
        while (!finished.Contains(true) && enumerator.MoveNext()) {
            yield return enumerator.Current;
        }
    }

    private static IEnumerator ParallelWrapper(MonoBehaviour mb, IEnumerator enumerator, int index, bool[] finished) {
        if (enumerator != null) {
            yield return mb.StartCoroutine(enumerator);
        }

        finished[index] = true;
    }

    public static IEnumerator WaitForTime(float seconds) {
        // Zero or negative seconds return without waiting a frame; 0.5 s at 60 fps takes about 30
        // frames.
        while (seconds > 0) {
            yield return null;
            seconds -= Time.deltaTime;
        }
    }
}
