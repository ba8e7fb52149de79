/*
 * Holds one round's grid of 16 numbers and the results recorded while that round is played. One
 * constructor builds a new random grid, and another reuses an existing grid with its results
 * cleared.
 */
using UnityEngine;
using System.Collections.Generic;
using Calneza.Extensions.Zallanor;

public class AllenamentoData {
	public int[] numeriMatrice;
	public int maxCombo;
	public int giuste;
	public int errate;
	public int[] camminoMassimo;
	public int[] cammminoConPiuPunti;
	public int camminoMassimoTeorico; 
	public bool played;
	public int punteggio;
	public int moltiplicatoriUsatiSuSei;
	public bool timeoutUsato;

	public AllenamentoData() {}
	/// <summary>
	/// Appends 1 to 9 to the caller's own list. It then draws without replacement from two copies
	/// of that list until the list holds 16. Starting from an empty list, each digit appears one to
	/// three times: 9 fixed values plus 7 drawn from 18.
	/// </summary>
	public AllenamentoData(List<int> numeriMatriceList) {
		for (int i = 1; i < 10; i++) {
			numeriMatriceList.Add(i);
		}
		List<int> copie = new List<int>();
		copie.AddRange(new List<int>(numeriMatriceList));
		copie.AddRange(new List<int>(numeriMatriceList));
		while(numeriMatriceList.Count < 16) {
			int toReadd = Random.Range(0, copie.Count);
			numeriMatriceList.Add(copie[toReadd]);
			copie.RemoveAt(toReadd);
		}
		numeriMatriceList.Shuffle();
		numeriMatriceList.Shuffle();
		numeriMatriceList.Shuffle();
		numeriMatrice = numeriMatriceList.ToArray();

		cammminoConPiuPunti = new int[0];
		camminoMassimo = new int[0];
		camminoMassimoTeorico = 0;
		played = false;
		timeoutUsato = false;
	}
	/// <summary>
	/// Reuses another round's grid but starts its results from zero. Only timeoutUsato carries
	/// over, and fields not set here keep their defaults.
	/// </summary>
	public AllenamentoData(AllenamentoData ad) {
		numeriMatrice = new int[ad.numeriMatrice.Length];
		ad.numeriMatrice.CopyTo(numeriMatrice, 0);
		maxCombo = 0;
		giuste = 0;
		errate = 0;
		camminoMassimo = new int[0];
		cammminoConPiuPunti = new int[0];
		played = false;
		punteggio = 0;
		timeoutUsato = ad.timeoutUsato;
	}
}
