using UnityEngine;
using R = GoogleFu.Testi.rowIds;

namespace Views
{
	/// <summary>The prefabs of the start: the one-time 2.0 notice, the build number, the sound source.</summary>
	public static class StartViews
	{
		public static void Register()
		{
			// The notice shows while GlobalManager keeps fmp off, so it has its own input camera.
			Resources.Register("Prefab/PopupDuePuntoZero", () =>
			{
				var root = ViewKit.Node("PopupDuePuntoZero", null, 4000, 0);
				ViewKit.InputCamera("CameraDuePuntoZero", root.transform, 0, 0, 10);
				ViewKit.Testo("Titolo", root.transform, 0, 300, R.UPDATE_RESUME_V2_0_TITLE);
				ViewKit.Testo("Versione", root.transform, 0, 240, R.UPDATE_RESUME_V2_0_VERSION);
				ViewKit.Testo("Testo0", root.transform, 0, 120, R.UPDATE_RESUME_V2_0_BODY0);
				ViewKit.Testo("Testo1", root.transform, 0, 0, R.UPDATE_RESUME_V2_0_BODY1);
				ViewKit.Button("DuePuntoZeroAvanti", root.transform, 0, -300, 300, 70, R.AVANTI).gameObject.AddComponent<DuePuntoZeroAvanti>();
				return root;
			});
			Resources.Register("Prefab/BuildNumber", () => ViewKit.Text("BuildNumber", null, 300, -490, "1.3").gameObject);
			Resources.Register("Prefab/AudioSource", () => ViewKit.Add<AudioSource>("AudioSource", null).gameObject);
		}
	}
}
