using UnityEngine;
using R = GoogleFu.Testi.rowIds;

namespace Views
{
	/// <summary>
	/// The PopupConferma prefabs: a body (corpo) holding the text and the buttons. The alerts of
	/// PopupConferma.initAlertPopup are placed inside the section that opens them and take input
	/// through its camera; PopupOk and PopupConferma are opened on their own while the code keeps
	/// the section's input off, so each looks at its own region through its own camera.
	/// </summary>
	public static class PopupViews
	{
		public static void Register()
		{
			Resources.Register("Prefab/Refs/Shared/AcknowledgeAlert", () => Popup("AcknowledgeAlert", false, null));
			Resources.Register("Prefab/Refs/Shared/PopupConfermaCodyStyle", () => Popup("PopupConfermaCodyStyle", true, null));
			Resources.Register("Prefab/PopupOk", () => Popup("PopupOk", false, new Vector2(5000, 5000)));
			Resources.Register("Prefab/PopupConferma", () => Popup("PopupConferma", true, new Vector2(6000, 5000)));
		}

		static GameObject Popup(string name, bool conferma, Vector2? region)
		{
			var root = ViewKit.Node(name, null, region?.x ?? 0, region?.y ?? 0);
			if (region != null)
				ViewKit.InputCamera("Camera" + name, root.transform, 0, 0, 20);
			var pc = root.AddComponent<PopupConferma>();
			// The body sits 50 units behind the root: initAlertPopup often puts the root 100 units
			// toward the camera from a section whose camera may be just there.
			pc.corpo = ViewKit.Sliced("Corpo", root.transform, 0, 0, 600, 400).gameObject;
			pc.corpo.transform.localPosition = new Vector3(0, 0, 50);
			pc.text = ViewKit.Text("Testo", pc.corpo.transform, 0, 80);
			if (conferma)
			{
				pc.si = ViewKit.Button("Si", pc.corpo.transform, -130, -100, 200, 70, R.SI);
				pc.no = ViewKit.Button("No", pc.corpo.transform, 130, -100, 200, 70, R.NO);
			}
			else
				pc.si = ViewKit.Button("Ok", pc.corpo.transform, 0, -100, 200, 70, R.POPUP_LOGGA_SI);
			return root;
		}
	}
}
