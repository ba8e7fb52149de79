/*
 * Extends tk2d text meshes and sprites with fitting text to a width, playing and swapping
 * animations, placement, and timed tweens of scale, position, alpha, colour and size. Most tweens
 * first wait the optional delay with CoroutineUtils.WaitForTime, then run AnimationUtils.LerpF
 * with a callback that writes the interpolated value each step, hosted on Time.instance. Text mesh
 * variants call Commit after each write so the mesh shows the change, and multi-part effects are
 * combined with RunParallel.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public static class Tk2dExtensions {
    /// <summary>
    /// Cuts text two characters at a time until the rendered width fits maxSize or fewer than three
    /// characters remain, then adds an ellipsis if anything was cut; "Hello World" that fits at
    /// "Hello Wor" becomes "Hello W...".
    /// </summary>
    public static void TextWithMaxSize(this tk2dTextMesh txt, string text, float maxSize) {
        txt.text = text;
        // Commit and ForceBuild rebuild the mesh now, so renderer.bounds measures the new text
        // rather than the previous text.
        txt.Commit();
        txt.ForceBuild();
        while (txt.renderer.bounds.size.x > maxSize) {
            // Keeps short text from being cut to nothing when even two characters are too wide.
            if (txt.text.Length < 3) {
                break;
            }
            txt.text = txt.text.Substring(0, txt.text.Length - 2);
            txt.Commit();
            txt.ForceBuild();
        }
        // Only truncated text longer than three characters gets the ellipsis, which replaces its
        // last three characters, so the length stays the same.
        if (txt.text.Length > 3 && txt.text != text) {
            txt.text = txt.text.Substring(0, txt.text.Length - 3) + "...";
        }
        txt.Commit();
    }

    /// <summary>
    /// Plays a clip from its first frame, shows the object, waits the clip's length, then hides the
    /// object if the clip name contains "reversed" and disableOnReversed is true.
    /// </summary>
    public static IEnumerator PlayFix(
        this tk2dAnimatedSprite animatedSprite,
        string animationName,
        bool disableOnReversed = true) {
        animatedSprite.Play(animationName);
        // The clip's first frame is in place before the object is activated.
        animatedSprite.spriteId = animatedSprite.CurrentClip.frames[0].spriteId;
        animatedSprite.gameObject.SetActive(true);
        // Waits by accumulated frame time, using the clip length from Duration.
        yield return Time.instance.StartCoroutine(CoroutineUtils.WaitForTime(animatedSprite.CurrentClip.Duration()));
        if (animationName.Contains("reversed") && disableOnReversed) {
            animatedSprite.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Places the sprite at the x and y of position, keeping its own z, then shifts it by its half
    /// size so a centre-anchored sprite has its top-left corner there; by default the sprite is
    /// then deactivated.
    /// </summary>
    public static void InitTopLeft(
        this tk2dBaseSprite s,
        Vector3 position,
        bool deactivate = true,
        float ratio = 1) {
        s.transform.position = new Vector3(position.x, position.y, s.transform.position.z);
        s.Centrize(ratio);
        if (deactivate) {
            s.gameObject.SetActive(false);
        }
    }

    public static void ReplaceAnimation(this tk2dAnimatedSprite animatedSprite, string source, string dest) {
        if (animatedSprite == null) {
            return;
        }
        if (animatedSprite.CurrentClip != null) {
            // Switches to the matching clip at the same time offset, so "walk_red" with red→blue
            // continues as "walk_blue" from the same point.
            animatedSprite.Play(animatedSprite.CurrentClip.name.Replace(source, dest), animatedSprite.ClipTimeSeconds);
        } else {
            // With no clip playing, the static sprite is swapped by name instead.
            animatedSprite.ReplaceSprite(source, dest);
        }
    }

    public static void ReplaceSprite(this tk2dBaseSprite sprite, string source, string dest) {
        // Looks up the id of the sprite whose name is the current one with source replaced by
        // dest.
        sprite.spriteId = sprite.GetSpriteIdByName(sprite.GetCurrentSpriteDef().name.Replace(source, dest));
    }

    public static void Centrize(this tk2dBaseSprite s, float ratio = 1) {
        // Uses half the untrimmed bounds size as the shift.
        s.Centrize(s.GetUntrimmedBounds().extents, ratio);
    }

    public static void Centrize(this tk2dBaseSprite s, Vector2 extents, float ratio = 1) {
        // Moves right by extents.x and down by extents.y, scaled by ratio; extents (2,1) with
        // ratio 0.5 add (1,-0.5,0) to localPosition.
        s.transform.localPosition += new Vector3(extents.x, -extents.y) * ratio;
    }

    public static float Duration(this tk2dSpriteAnimationClip c) {
        // Seconds for one pass: 24 frames at 12 fps last 2 s.
        return c.frames.Length / c.fps;
    }

    public static IEnumerator LerpScaleCenterBounds(
        this tk2dBaseSprite s,
        float duration,
        Vector3 from,
        Vector3 to,
        Interpolation interpolation,
        bool resetScaleWhenFinished = false) {
        // Compares summed components to tell a shrink from a grow; from (1,1,1) to (0.5,0.5,0.5)
        // sums 3 against 1.5, so it is a shrink.
        var isDecremental = from.x + from.y + from.z > to.x + to.y + to.z;
        var children = new List<Transform>();
        // Children are collected first, since reparenting while iterating would change the set
        // being iterated; they wait under the parent during the tween so they keep their scale and
        // place, and return at the end.
        foreach (Transform t in s.transform) {
            children.Add(t);
        }

        children.ForEach(t => t.parent = s.transform.parent);
        // Growing moves the sprite from its bounds centre to its own position; shrinking swaps the
        // two and afterwards snaps back to the original position.
        var startPos = s.renderer.bounds.center;
        var endPos = s.transform.position;
        if (isDecremental) {
            var tmp = startPos;
            startPos = endPos;
            endPos = tmp;
        }
        var task =
            AnimationUtils.LerpF(duration,
                                 t => {
                                     s.scale = Interpolate.Vector3Interpolation(interpolation, from, to, t);
                                     s.transform.position =
                                         Interpolate.Vector3Interpolation(interpolation, startPos, endPos, t);
                                 });
        // LerpF is stepped by hand once per frame rather than started as a coroutine, so whatever
        // it yields is not waited on.
        while (task.MoveNext()) {
            yield return null;
        }
        // Writes the final scale and position so the end state is exact regardless of the last
        // step's t.
        s.scale = to;
        s.transform.position = endPos;
        if (isDecremental) {
            s.transform.position = startPos;
        }
        children.ForEach(t => t.parent = s.transform);
        // With resetScaleWhenFinished the sprite returns to the from scale after the tween.
        if (resetScaleWhenFinished) {
            s.scale = from;
        }
    }

    /// <summary>
    /// Waits the delay, then tweens only the scale, leaving position alone.
    /// </summary>
    public static IEnumerator LerpScale(
        this tk2dBaseSprite s,
        float duration,
        float delay,
        Vector3 from,
        Vector3 to,
        Interpolation interpolation) {
        if (delay > 0) {
            yield return Time.instance.StartCoroutine(CoroutineUtils.WaitForTime(delay));
        }
        yield return
            Time.instance.StartCoroutine(AnimationUtils.LerpF(duration,
                                                              t => s.scale =
                                                                   Interpolate.Vector3Interpolation(interpolation,
                                                                                                    from,
                                                                                                    to,
                                                                                                    t)));
    }

    /// <summary>
    /// After the delay, moves the text up by offsetY while the text and each tk2dSprite under it
    /// fade from opaque to clear, the fades starting 0.5 s in; it ends when every one of these
    /// tweens has ended.
    /// </summary>
    public static IEnumerator FadeUp(this tk2dTextMesh s, float offsetY, float duration, float delay) {
        if (delay > 0) {
            yield return Time.instance.StartCoroutine(CoroutineUtils.WaitForTime(delay));
        }
        var enumerators = new List<IEnumerator>();
        enumerators.Add(s.LerpAlpha(duration, 1, 0, new Interpolation(Interpolate.EaseOutCubic), 0.5f));
        enumerators.Add(s.transform.MoveToLocalPosition(s.transform.localPosition + Vector3.up * offsetY,
                                                        duration,
                                                        new Interpolation(Interpolate.EaseOutCubic)));
        // Only active child sprites are found, since GetComponentsInChildren skips inactive ones
        // by default.
        var arr = s.gameObject.GetComponentsInChildren<tk2dSprite>();
        foreach (var sprite in arr) {
            enumerators.Add(sprite.LerpAlpha(duration, 1, 0, new Interpolation(Interpolate.EaseOutCubic), 0.5f));
        }
        // The parallel tweens are started on the text mesh's own component, so its object must be
        // active.
        yield return Time.instance.StartCoroutine(s.RunParallel(enumerators));
    }

    /// <summary>
    /// After the delay, moves the text by offsetY along the up axis with an ease-in; a negative
    /// offsetY moves it down.
    /// </summary>
    public static IEnumerator AppearDown(this tk2dTextMesh s, float offsetY, float duration, float delay) {
        if (delay > 0) {
            yield return Time.instance.StartCoroutine(CoroutineUtils.WaitForTime(delay));
        }
        var enumerators = new List<IEnumerator>();
        enumerators.Add(s.transform.MoveToLocalPosition(s.transform.localPosition + Vector3.up * offsetY,
                                                        duration,
                                                        new Interpolation(Interpolate.EaseInCubic)));
        yield return Time.instance.StartCoroutine(s.RunParallel(enumerators));
    }

    /// <summary>
    /// Same as the sprite LerpScale, but commits after each step so the text is rebuilt at the new
    /// scale.
    /// </summary>
    public static IEnumerator LerpScale(
        this tk2dTextMesh s,
        float duration,
        float delay,
        Vector3 from,
        Vector3 to,
        Interpolation interpolation) {
        if (delay > 0) {
            yield return Time.instance.StartCoroutine(CoroutineUtils.WaitForTime(delay));
        }
        yield return
            Time.instance.StartCoroutine(AnimationUtils.LerpF(duration,
                                                              t => {
                                                                  s.scale =
                                                                      Interpolate.Vector3Interpolation(interpolation,
                                                                                                       from,
                                                                                                       to,
                                                                                                       t);
                                                                  s.Commit();
                                                              }));
    }

    /// <summary>
    /// Grows the text linearly to 1.2 times its scale over 0.1 s, then back over 0.1 s; a scale of
    /// (1,1,1) peaks at (1.2,1.2,1.2).
    /// </summary>
    public static IEnumerator Bounce(this tk2dTextMesh s) {
        var duration = 0.2f;
        var from = s.scale;
        var to = from*1.2f;
        yield return Time.instance.StartCoroutine(AnimationUtils.LerpF(duration/2,
                                                                       t => {
                                                                           s.scale =
                                                                               Interpolate.Vector3Interpolation(
                                                                                   new Interpolation(
                                                                                       Interpolate.Linear),
                                                                                   from,
                                                                                   to,
                                                                                   t);
                                                                           s.Commit();
                                                                       }));
        // Snaps to the exact peak between halves so the second half starts from it whatever the
        // first half's last step set.
        s.scale = to;
        s.Commit();
        yield return Time.instance.StartCoroutine(AnimationUtils.LerpF(duration/2,
                                                                       t => {
                                                                           s.scale =
                                                                               Interpolate.Vector3Interpolation(
                                                                                   new Interpolation(
                                                                                       Interpolate.Linear),
                                                                                   to,
                                                                                   from,
                                                                                   t);
                                                                           s.Commit();
                                                                       }));
        // Restores the starting scale exactly, so repeated bounces don't drift.
        s.scale = from;
        s.Commit();
    }

    /// <summary>
    /// Same bounce for sprites after an optional delay, with duration split evenly between growing
    /// and shrinking.
    /// </summary>
    public static IEnumerator Bounce(this tk2dBaseSprite s, float duration, float delay) {
        if (delay > 0) {
            yield return Time.instance.StartCoroutine(CoroutineUtils.WaitForTime(delay));
        }
        var from = s.scale;
        var to = from*1.2f;
        yield return Time.instance.StartCoroutine(AnimationUtils.LerpF(duration/2,
                                                                       t => s.scale =
                                                                            Interpolate.Vector3Interpolation(
                                                                                new Interpolation(Interpolate.Linear),
                                                                                from,
                                                                                to,
                                                                                t)));
        s.scale = to;
        yield return Time.instance.StartCoroutine(AnimationUtils.LerpF(duration/2,
                                                                       t => s.scale =
                                                                            Interpolate.Vector3Interpolation(
                                                                                new Interpolation(Interpolate.Linear),
                                                                                to,
                                                                                from,
                                                                                t)));
        s.scale = from;
    }

    /// <summary>
    /// Tweens only alpha through the interpolation function, reading the current rgb each step so
    /// colour changes made meanwhile are kept.
    /// </summary>
    public static IEnumerator LerpAlpha(
        this tk2dTextMesh s,
        float duration,
        float from,
        float to,
        Interpolation interpolation,
        float delay = 0) {
        if (delay > 0) {
            yield return Time.instance.StartCoroutine(CoroutineUtils.WaitForTime(delay));
        }
        yield return
            Time.instance.StartCoroutine(AnimationUtils.LerpF(duration,
                                                              t => {
                                                                  s.color = new Color(s.color.r,
                                                                                      s.color.g,
                                                                                      s.color.b,
                                                                                      interpolation(from, to, t));
                                                                  s.Commit();
                                                              }));
    }

    /// <summary>
    /// Sprite version of LerpAlpha; it writes color without a Commit.
    /// </summary>
    public static IEnumerator LerpAlpha(
        this tk2dBaseSprite s,
        float duration,
        float from,
        float to,
        Interpolation interpolation,
        float delay = 0) {
        if (delay > 0) {
            yield return Time.instance.StartCoroutine(CoroutineUtils.WaitForTime(delay));
        }
        yield return
            Time.instance.StartCoroutine(AnimationUtils.LerpF(duration,
                                                              t => {
                                                                  s.color = new Color(s.color.r,
                                                                                      s.color.g,
                                                                                      s.color.b,
                                                                                      interpolation(from, to, t));
                                                              }));
    }

    /// <summary>
    /// Sliced-sprite overload with the same steps.
    /// </summary>
    public static IEnumerator LerpAlpha(
        this tk2dSlicedSprite s,
        float duration,
        float from,
        float to,
        Interpolation interpolation,
        float delay = 0) {
        if (delay > 0) {
            yield return Time.instance.StartCoroutine(CoroutineUtils.WaitForTime(delay));
        }
        yield return
            Time.instance.StartCoroutine(AnimationUtils.LerpF(duration,
                                                              t => {
                                                                  s.color = new Color(s.color.r,
                                                                                      s.color.g,
                                                                                      s.color.b,
                                                                                      interpolation(from, to, t));
                                                              }));
    }

    /// <summary>
    /// Tweens width and height separately; from (10,4) to (20,4) at t = 0.5 with a linear function
    /// gives (15,4).
    /// </summary>
    public static IEnumerator LerpDimension(
        this tk2dSlicedSprite s,
        float duration,
        Vector2 from,
        Vector2 to,
        Interpolation interpolation,
        float delay = 0) {
        if (delay > 0) {
            yield return Time.instance.StartCoroutine(CoroutineUtils.WaitForTime(delay));
        }
        yield return
            Time.instance.StartCoroutine(AnimationUtils.LerpF(duration,
                                                              t => s.dimensions =
                                                                   new Vector2(interpolation(from.x, to.x, t),
                                                                               interpolation(from.y, to.y, t))));
    }

    /// <summary>
    /// Tweens the whole colour, alpha included, with Interpolate.ColorInterpolation.
    /// </summary>
    public static IEnumerator LerpColor(
        this tk2dBaseSprite s,
        float duration,
        Color from,
        Color to,
        Interpolation interpolation,
        float delay = 0) {
        if (delay > 0) {
            yield return Time.instance.StartCoroutine(CoroutineUtils.WaitForTime(delay));
        }
        yield return
            Time.instance.StartCoroutine(AnimationUtils.LerpF(duration,
                                                              t => s.color =
                                                                   Interpolate.ColorInterpolation(interpolation,
                                                                                                  from,
                                                                                                  to,
                                                                                                  t)));
    }

    /// <summary>
    /// Text version, committing after each step.
    /// </summary>
    public static IEnumerator LerpColor(
        this tk2dTextMesh s,
        float duration,
        Color from,
        Color to,
        Interpolation interpolation,
        float delay = 0) {
        if (delay > 0) {
            yield return Time.instance.StartCoroutine(CoroutineUtils.WaitForTime(delay));
        }
        yield return
            Time.instance.StartCoroutine(AnimationUtils.LerpF(duration,
                                                              t => {
                                                                  s.color = Interpolate.ColorInterpolation(interpolation,
                                                                                                           from,
                                                                                                           to,
                                                                                                           t);
                                                                  s.Commit();
                                                              }));
    }

    /// <summary>
    /// Returns the first batched sprite with that name, or the default when none match.
    /// </summary>
    public static tk2dBatchedSprite GetBatchByName(this tk2dStaticSpriteBatcher batcher, string name) {
        return batcher.batchedSprites.FirstOrDefault(b => b.name == name);
    }

    /// <summary>
    /// Pulses alpha for duration seconds while forcing the colour to white: delta sums
    /// Time.deltaTime on each callback, and sin(delta·speed)/2 + 0.5 stays within 0 to 1; with
    /// speed π, alpha is 1 after 0.5 s and 0.5 after 1 s.
    /// </summary>
    public static IEnumerator Glow(this tk2dSprite sprite, float duration, float speed, bool deactivateOnFinish) {
        float delta = 0;
        yield return
            Time.instance.StartCoroutine(AnimationUtils.LerpF(duration,
                                                              t => {
                                                                  delta += Time.deltaTime;
                                                                  sprite.color = new Color(1,
                                                                                           1,
                                                                                           1,
                                                                                           Mathf.Sin(delta*speed)/2 + 0.5f);
                                                              }));
        // Without deactivation the sprite keeps whatever alpha the last step set.
        if (deactivateOnFinish) {
            sprite.gameObject.SetActive(false);
        }
    }
}
