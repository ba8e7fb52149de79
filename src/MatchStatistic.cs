/*
 * Fills a post-match summary for one player of a closed challenge. The iAmP0 flag picks that
 * player's fields from the challenge record. A two-point line graph shows the player's rating
 * before and after the match, text meshes show the counts, and two sliced bars grow side by side
 * to show how close the player came to each maximum. Initialize does all of it in one call and
 * starts the bar animation as a coroutine on this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp.storage;

public class MatchStatistic : MonoBehaviour
{

    public DiagramLinearBehaviour graph;

    public tk2dTextMesh numeroCombinazioniTk;

    public tk2dTextMesh corretteDiFilaTk;

    public tk2dTextMesh maxCorretteDiFilaTk;


    public tk2dTextMesh piuLungaTk;

    public tk2dTextMesh maxPiuLungaTk;



    public tk2dSlicedSprite corretteSlice;

    public tk2dSlicedSprite piuLungaSlice;


    public void Initialize(ChallengeClosedInformation c, bool iAmP0)
    {
		// Despite the names, both values belong to the same player: the first is that player's
		// start rating and the second the end rating, plotted at x 0 and x 1.
		int p0Rating = iAmP0 ? (int)c.P0StartRating : (int)c.P1StartRating;
		int p1Rating = iAmP0 ? (int)c.P0EndRating : (int)c.P1EndRating;
		int [] ratings = new int [] { p0Rating, p1Rating };
        Vector2 [] realtimeRating = new Vector2[ratings.Length];
        for ( int i = 0; i < realtimeRating.Length; i++ ) {
            realtimeRating[i] = new Vector2(i, ratings[i]);
        }

        // Visible world width of the orthographic camera is twice its half height times the aspect
        // ratio; the graph box is set 40 units narrower and keeps its height and depth.
        float width = (Camera.main.orthographicSize * 2) * ((float)Screen.width / Screen.height);
        graph.boxSize = new Vector3(width - 40, graph.boxSize.y, graph.boxSize.z);

        graph.SetPointsValues(realtimeRating);
        graph.Build();

		int numeri = iAmP0 ? c.P0NumeriTrovati : c.P1NumeriTrovati;
		int combo = iAmP0 ? c.P0MaxCombo : c.P1MaxCombo;
		int maxFila = iAmP0 ? c.P0MaxTrovate : c.P1MaxTrovate;
		int sequenza = iAmP0 ? c.P0MaxCombinazione : c.P1MaxCombinazione;
		int max = iAmP0 ? c.P0maxLunghezzaTeorica : c.P1maxLunghezzaTeorica;

        numeroCombinazioniTk.text = numeri + string.Empty;
        numeroCombinazioniTk.Commit();

        corretteDiFilaTk.text = combo + string.Empty;
        corretteDiFilaTk.Commit();

        maxCorretteDiFilaTk.text = maxFila + string.Empty;
        // When the best streak equals the reachable maximum, the maximum label is made fully
        // transparent so only one number shows; a 0 of 0 keeps it visible.
        if(combo == maxFila && combo != 0) {
            maxCorretteDiFilaTk.color = new Color(0, 0, 0, 0);
        }
        maxCorretteDiFilaTk.Commit();

        piuLungaTk.text = sequenza + string.Empty;
        piuLungaTk.Commit();

        maxPiuLungaTk.text = max + string.Empty;
        if (sequenza == max && sequenza != 0) {
            maxPiuLungaTk.color = new Color(0, 0, 0, 0);
        }
        maxPiuLungaTk.Commit();

        Vector2 corretteVectInput = new Vector2( 0, 90 );

        Vector2 corretteVectOutput;
        float temp = 0f;
        // Full bar length is the aspect ratio times 1024 (768 / 0.75), about 1820 on a 16:9
        // screen. A nonzero full streak gets the whole length. Any other ratio is capped at 80
        // percent of it, so 3 of 6 gives about 910, and 0 of 0 divides by 1 and gives 0.
        if(combo == maxFila && combo != 0) {
            temp = Interpolate.Linear( 0, (float)Screen.width / Screen.height * 768 / 0.75f, (float)combo / maxFila );
        } else {
            temp = Mathf.Min((float)Screen.width / Screen.height * 768 / 0.75f * 0.8f, Interpolate.Linear( 0, (float)Screen.width / Screen.height * 768 / 0.75f, (float)combo / Mathf.Max(1, maxFila) ));
        }
        corretteVectOutput = new Vector2( temp, 90 );


        Vector2 piuLungaVectInput = new Vector2( 0, 90 );

        Vector2 piuLungaVectOutput;
        temp = 0f;
        // Unlike the streak bar there is no zero check here, so 0/0 takes this branch; a maximum
        // of 0 is divided as 1, which leaves the bar empty.
        if(sequenza == max) {
            temp = Interpolate.Linear( 0, (float)Screen.width / Screen.height * 768 / 0.75f, (float)sequenza / Mathf.Max(1, max) );
        } else {
            temp = Mathf.Min((float)Screen.width / Screen.height * 768 / 0.75f * 0.8f, Interpolate.Linear( 0, (float)Screen.width / Screen.height * 768 / 0.75f, (float)sequenza / max ));
        }
        piuLungaVectOutput = new Vector2( temp, 90 );

        List<IEnumerator> actions = new List<IEnumerator> ();		
        // Both bars start at width 0 and height 90 and run side by side with the same duration
        // argument of 1.
        actions.Add (corretteSlice.LerpDimension (1, corretteVectInput, corretteVectOutput, new Interpolation(Interpolate.Linear)));		
        actions.Add (piuLungaSlice.LerpDimension (1, piuLungaVectInput, piuLungaVectOutput, new Interpolation(Interpolate.Linear)));
        StartCoroutine(CoroutineUtils.RunParallel (this, actions ));
    }
}
