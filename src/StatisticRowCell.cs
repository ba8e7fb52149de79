using UnityEngine;

/// <summary>
/// Scroll row showing a titled statistic. Each setter writes the tk2d text mesh and calls Commit so
/// it redraws, and color applies to both meshes.
/// </summary>
public class StatisticRowCell : OneColumnScrollRowCell {

    public tk2dTextMesh title;
	public tk2dTextMesh statisticValue;

	public string Title {
		get { return title.text; }
		set { title.text = value; title.Commit(); }
	}

	public Color color {
		get { return title.color; }
		set { title.color = value; title.Commit(); statisticValue.color = value; statisticValue.Commit(); }
	}

	public string StatisticValue {
		get { return statisticValue.text; }
		set { statisticValue.text = value; statisticValue.Commit(); }
	}
}
