/*
 * Per-cell list data: the cell's index and its height, where -1 means the default of 90.
 */
using UnityEngine;

public class OneColumnScrollRowCell : MonoBehaviour
{
	public int positionInList;
	public int cellHeight = -1;
}
