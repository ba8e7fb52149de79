/*
 * Draws numberOfValues distinct ints from [min, max) by removing each picked value from a
 * candidate list. numberOfValues must not exceed max - min.
 */
using System.Collections.Generic;
using UnityEngine;

public static class IntFromRange
{
	static List<int> toExtract = new List<int>();
	static List<int> toReturn = new List<int>();
	public static List<int> ExtractInts(int min, int max, int numberOfValues)
	{
		toExtract.Clear();
		toReturn.Clear();
		for(int i = min; i < max; i++)
			toExtract.Add(i);
		while(toReturn.Count < numberOfValues)
		{
			int indexElement = Random.Range(0, toExtract.Count);
			toReturn.Add(toExtract[indexElement]);
			toExtract.RemoveAt(indexElement);
		}
		// The same static list is returned on every call, and the next call clears it, so copy it
		// to keep the results.
		return toReturn;
	}
}
