/// <summary>
/// Adds nothing to OneColumnScrollRowCell; ChatBaloon sets its cellHeight.
/// </summary>
public class ChatRowCell : OneColumnScrollRowCell
{	
	
	
}
