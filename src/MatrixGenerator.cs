/*
 * Load-test screen for MMLib. With isMatrixGenerator set, it creates matrices until 500 succeed;
 * otherwise it requests challenges over and over and shows timing statistics on output. Each
 * request waits for its success or failure callback before the next one starts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

using IxdeVik;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


public class MatrixGenerator : MonoBehaviour
{

	public tk2dTextMesh output;
	float start;
	float end;
	float media;
	float massimo;
	float minimo;
	float richieste;
	float fallite;
	int count;
	List<float> tempi = new List<float>();
	void Start()
	{
		// Configure runs only while the library reports that it is not inizialized.
		if (!IxdeVik.MMLib.inizialized)
		{
			MMLib.Configure("YOUR_API_KEY",
			                "YOUR_SECRET_KEY",
			                null);

		}

		if (isMatrixGenerator)
		{
			StartCoroutine(CreaMatrici());
		}
		else
		{
			RichiediSfide();
		}
	}

	public bool isMatrixGenerator = true;
	void RichiediSfide()
	{
		// Either callback records the elapsed time and calls AggiornaTempi, which issues the next
		// request, so the loop does not stop.
		start = Time.time;

		var challengesRoomID = "162c9692-ac53-4194-932b-06e9732027d6";
		MMLib.instance.numbersService.GetChallenges(
			challengesRoomID,
			SfideRicevute,
			SfideFallite
		);
	}

	void SfideRicevute(JObject jsonAnswer)
	{
		Debug.Log("CHALLENGES: " + jsonAnswer.ToString());
		end = Time.time;
		tempi.Add(end - start);
		AggiornaTempi();
	}
	void SfideFallite(int errorCode, string errorMessage)
	{
		// Failures are counted, and their times still enter the statistics.
		fallite++;
		Debug.LogError("GET CHALLENGES FAILED, " + errorCode + ":  " + errorMessage);
		end = Time.time;
		tempi.Add(end - start);
		AggiornaTempi();
	}

	private void AggiornaTempi()
	{
		richieste++;
		massimo = Mathf.Max(massimo, tempi[tempi.Count - 1]);
		// A value of 0 marks that there is no sample yet, so the first time becomes the minimum.
		minimo = minimo == 0 ? tempi[tempi.Count - 1] : Mathf.Min(minimo, tempi[tempi.Count - 1]);
		// This is a running mean: with a mean of 2 over one sample and a new time of 4, (2*1+4)/2
		// gives 3.
		media = (media * (tempi.Count - 1) + tempi[tempi.Count - 1]) / tempi.Count;
		var json = Newtonsoft.Json.JsonConvert.SerializeObject(tempi);
		// Saves every recorded time as a JSON array under this PlayerPrefs key, overwritten on
		// each request.
		PlayerPrefs.SetString("TEMPI_DI_GET_CHALLENGES_TEST", json);
		Debug.Log(json);
		output.text = string.Format("{0} s media\n\n{1} s massimi\n\n{2} s minimi\n\n{3} richieste totali\n\n{4} richieste fallite", media, massimo, minimo, richieste, fallite);
		output.Commit();
		RichiediSfide();
	}
	void CreaUtenti()
	{

	}
	IEnumerator CreaMatrici()
	{
		// stato is 0 while a request is pending. Both callbacks set it to 1, which ends the wait
		// loop below.
		int stato = 0;
		// The limit is checked once per round of three requests, and only successes raise count.
		while (count < 500)
		{
			stato = 0;
			MMLib.instance.numbersService.CreaMatrice(
				0,
				(result) =>
				{
					Debug.Log(DateTime.Now.ToString() + result.ToString());
					stato = 1;
					count++;
				},
				(errorCode, errorMessage) =>
				{
					Debug.Log(DateTime.Now.ToString() + errorCode + ":" + errorMessage);
					stato = 1;
				}
			);
			while (stato == 0)
			{
				yield return null;
			}
			output.text = count + " Matrices Created";
			output.Commit();
			stato = 0;
			MMLib.instance.numbersService.CreaMatrice(
				1,
				(result) =>
				{
					Debug.Log(DateTime.Now.ToString() + result.ToString());
					stato = 1;
					count++;
				},

				(errorCode, errorMessage) =>

				{
					Debug.Log(DateTime.Now.ToString() + errorCode + ":" + errorMessage);
					stato = 1;
				}
			);
			while (stato == 0)
			{
				yield return null;
			}
			output.text = count + " Matrices Created";
			output.Commit();
			stato = 0;
			MMLib.instance.numbersService.CreaMatrice(
				2,
				(result) =>
				{
					Debug.Log(DateTime.Now.ToString() + result.ToString());
					stato = 1;
					count++;
				},
				(errorCode, errorMessage) =>
				{
					Debug.Log(DateTime.Now.ToString() + errorCode + ":" + errorMessage);
					stato = 1;
				}
			);
			while (stato == 0)
			{
				yield return null;
			}
			output.text = count + " Matrices Created";
			output.Commit();
		}
	}
}
