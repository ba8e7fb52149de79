/*
 * Sizes one chat bubble. It writes the message (or a random sample sentence) and the date, commits
 * them and refits the text. It then moves both meshes, stretches the bubble to the text's rendered
 * height, and passes that height on to the row cell.
 */
using UnityEngine;

public class ChatBaloon : MonoBehaviour {

	public tk2dTextMesh text;
	public tk2dTextMesh textData;
	public FitTextMeshToWidth fit;
	public tk2dSlicedSprite baloon;
	public string[] frasi = new string[5]{"Lorem ipsum dolor sit amet","Lorem ipsum dolor sit amet, consectetur adipiscing elit.",
	"Lorem ipsum dolor sit amet, consectetur adipiscing elit. Vestibulum at nisl cursus.", 
	"Lorem ipsum dolor sit amet, consectetur adipiscing elit. Vestibulum at nisl cursus, auctor mi sit amet.",	
	"Lorem ipsum dolor sit amet, consectetur adipiscing elit. Vestibulum at nisl cursus, auctor mi sit amet, rhoncus augue."};
	
	public void InitRandom()
	{
		ImpostaTesto(frasi[Random.Range(0, frasi.Length)]);
		ImpostaBaloon();
		ImpostaCell();
	}
	
	public void Init(string messaggio, string date)
	{
		ImpostaTesto(messaggio);
		ImpostaData(date);
		ImpostaBaloon();
		ImpostaCell();
	}
	
	void ImpostaTesto(string testo)
	{
		text.text = testo;
		text.Commit();
		fit.Refresh(true);
	}
	
	void ImpostaData(string date)
	{
		textData.text = date;
		textData.Commit();
	}
	
	void ImpostaBaloon()
	{
		
		// Offsets add to the current positions, so the setup runs once per bubble. The date moves
		// down by the text height plus 35.
		text.transform.localPosition += Vector3.down*35/2;
		textData.transform.localPosition += Vector3.down*(text.renderer.bounds.size.y + 35);
		 
		baloon.dimensions = new Vector2(baloon.dimensions.x, text.renderer.bounds.size.y + 25);
	}
	
	void ImpostaCell()
	{
		// Example: a bubble 60.2 units tall gives CeilToInt 61 + 45 = 106.
		GetComponent<ChatRowCell>().cellHeight = Mathf.CeilToInt(baloon.dimensions.y)+45; 
	}
	
}
