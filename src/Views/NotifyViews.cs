using UnityEngine;
using R = GoogleFu.Testi.rowIds;

namespace Views
{
	/// <summary>
	/// The notifications page of the settings (NotifySectionFSM, a LazySection they push): the
	/// friend requests, one row each, and the notice shown when there is none. A row is dragged by
	/// its right part (past the break point: reject) and tapped on its left part (accept).
	/// </summary>
	public static class NotifyViews
	{
		public const string Page = "Prefab/Sezioni/Notifiche";

		public static void Register()
		{
			Resources.Register(Page, Notifiche);
			Resources.Register("Prefab/RigaAmicizia", Riga);
			Resources.Register("Prefab/SliceNessunaNotifica", () =>
			{
				var s = ViewKit.Sliced("SliceNessunaNotifica", null, 0, 0, 700, 120);
				ViewKit.Testo("Testo", s.transform, 0, 0, R.NESSUNA_RICHIESTA_AMICIZIA);
				return s.gameObject;
			});
		}

		/// <summary>The rows hang from the list's scroll (the first at y 190 in it), in front of its collider.</summary>
		static GameObject Notifiche()
		{
			var n = ViewKit.Add<NotifySectionFSM>("Notifiche", null);
			ViewKit.Testo("Titolo", n.transform, 0, 400, R.RICHIESTE_AMICIZIA_CAPS);
			n.amicoPrefab = ViewKit.Prefab("Prefab/RigaAmicizia");
			var t = ViewKit.Touchable("ElencoRichieste", n.transform, 0, 120, 768, 700);
			t.GetComponent<BoxCollider>().center = new Vector3(0, -150, 10);
			t.InputGroup = MenuPrincipaleManager.GruppoLista;
			n.scroll = t.gameObject.AddComponent<DragBoxBehaviour>();
			n.scroll.useLocalPosition = true;
			n.scroll.mayMoveOnX = false;
			n.scroll.returnToStartPosition = true;
			n.scroll.SetDeceleration(false, false);
			n.loading = ViewKit.Node("Caricamento", n.transform);
			ViewKit.Testo("CaricamentoTesto", n.loading.transform, 0, 0, R.LOADING_LABEL);
			return n.gameObject;
		}

		/// <summary>A request: the name and avatar (AmicoTrovato), the drag on the row, the accept button a direct child of it.</summary>
		static GameObject Riga()
		{
			var t = ViewKit.Touchable("Richiesta", null, 0, 0, 360, 86);
			t.GetComponent<BoxCollider>().center = new Vector3(200, 0, 0);
			var drag = t.gameObject.AddComponent<DragBoxBehaviour>();
			drag.useLocalPosition = true;
			drag.mayMoveOnY = false;
			drag.returnToStartPosition = true;
			drag.SetDeceleration(false, false);
			drag.minimumDistanceToMove = new Vector3(20, 0, 0);
			drag.distanceToTrigger = new Vector3(250, 0, 0);
			var at = t.gameObject.AddComponent<AmicoTrovato>();
			at.tk = ViewKit.Text("Nome", t.transform, -150, 0);
			at.r = ChatViews.Avatar(t.transform, -320, 0);
			var na = t.gameObject.AddComponent<NotificaAmicizia>();
			na.drag = drag;
			na.main = ViewKit.Button("Accetta", t.transform, -190, 0, 380, 86);
			na.main.transform.localPosition = new Vector3(-190, 0, -1);
			NomeDaTesto.Add(t.gameObject, "Richiesta_", at.tk);
			NomeDaTesto.Add(na.main.gameObject, "Accetta_", at.tk);
			ViewKit.Testo("AccettaTesto", na.main.transform, 120, 0, R.ACCETTA_AMICIZIA_CAPS);
			return t.gameObject;
		}
	}
}
