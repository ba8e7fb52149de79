using UnityEngine;
using R = GoogleFu.Testi.rowIds;

namespace Views
{
	/// <summary>
	/// The chat section (ChatSectionFSM), opened from the menu's Chat button: page 1 the recent
	/// opponents with the name filter, page 2 (ChatManager) the conversation, which slides in from
	/// 1000 units to the right. It sits at the origin, 500 deep, and takes input through the main
	/// camera like the menu it replaces on screen. Both pages' lists are one scroll prefab whose
	/// cells hang from their top edge, starting at the top of its window.
	/// </summary>
	public static class ChatViews
	{
		public const string Section = "Prefab/Chat", Conversation = "Prefab/Chat/Conversazione";
		const float Window = 770f;

		public static void Register()
		{
			Resources.Register(Section, Chat);
			Resources.Register(Conversation, Conversazione);
			Resources.Register("Prefab/Chat/Scroll", Scroll);
			Resources.Register("Prefab/Chat/Riga", Riga);
			Resources.Register("Prefab/Chat/FumettoMio", () => Fumetto("FumettoMio", 120));
			Resources.Register("Prefab/Chat/FumettoAltro", () => Fumetto("FumettoAltro", -120));
		}

		static GameObject Chat()
		{
			var root = ViewKit.Node("Chat", null, 0, 0, 500);
			var c = root.AddComponent<ChatSectionFSM>();
			// Not serialized in Unity (UserEDateTime is no [Serializable] type): the section builds it while it is null.
			c.users = null;
			c.openKeyboard = root.AddComponent<OpenKeyboard>();
			c.openKeyboard.colorInsert = Color.white;
			c.openKeyboard.colorEmpty = Color.gray;
			c.rowPrefab = ViewKit.Prefab("Prefab/Chat/Riga");
			c.scrollPrefab = ViewKit.Prefab("Prefab/Chat/Scroll");
			c.pagina2prefab = ViewKit.Prefab(Conversation);

			// The menu closes the section with backButton; backToMainPageButton (same place) leaves a conversation.
			ViewKit.Text("Titolo", root.transform, 0, 460, "Chat");
			c.backButton = ViewKit.Button("ChiudiChat", root.transform, -320, 460, 100, 70);
			c.backButton.GetComponent<TouchableBehavior>().isEscapeKey = true;
			c.backToMainPageButton = ViewKit.Button("IndietroChat", root.transform, -320, 460, 100, 70);
			c.backToMainPageButton.GetComponent<TouchableBehavior>().isEscapeKey = true;
			c.backToMainPageButton.transform.localScale = Vector3.zero;

			var p = c.pagina1 = c.page0root = ViewKit.Node("ListaChat", root.transform);
			c.bb = ViewKit.Button("FiltroChat", p.transform, 0, 330, 500, 70);
			// The header's buttons are in front of the rows, which scroll under them.
			foreach (var b in new[] { c.backButton, c.backToMainPageButton, c.bb })
				b.transform.localPosition += Vector3.back * 10;
			c.textFilter = ViewKit.Text("TestoFiltro", c.bb.transform, 0, 0, "Username");
			c.messaggioNoUtenti = ViewKit.Testo("NessunGiocatore", p.transform, 0, 0, R.CHAT_NO_PLAYERS);
			c.messaggioNoUtenti.color = new Color(1, 1, 1, 0);
			c.loading = ViewKit.Add<GiraGira>("Caricamento", p.transform);
			return root;
		}

		/// <summary>The conversation: the partner's name and avatar, the messages, the write button (dimmed without credits) and the credit counter.</summary>
		static GameObject Conversazione()
		{
			var root = ViewKit.Node("Conversazione", null);
			var m = root.AddComponent<ChatManager>();
			var ok = root.AddComponent<OpenKeyboard>();
			ok.colorInsert = Color.white;
			ok.colorEmpty = Color.gray;
			m.page1root = root;
			m.scrollPrefab = ViewKit.Prefab("Prefab/Chat/Scroll");
			m.prefabMe = ViewKit.Prefab("Prefab/Chat/FumettoMio");
			m.prefabYou = ViewKit.Prefab("Prefab/Chat/FumettoAltro");

			var at = ViewKit.Add<AmicoTrovato>("Amico", root.transform, 0, 380);
			at.tk = ViewKit.Text("NomeAmico", at.transform, 0, 0);
			at.r = Avatar(at.transform, -300, 0);
			m.loading = ViewKit.Add<GiraGira>("Caricamento", root.transform).gameObject;
			m.testoNoChat = ViewKit.Text("NessunMessaggio", root.transform, 0, 100);
			m.testoNoChat.color = new Color(1, 1, 1, 0);

			// In front of the messages' scroll, which the button's handler finds among its siblings' children.
			var scrivi = ViewKit.Button("Scrivi", root.transform, -60, -440, 560, 80);
			scrivi.transform.localPosition += Vector3.back * 10;
			m.bottoneScrivi = scrivi.gameObject;
			m.scriviDimmed = ViewKit.Add<tk2dSprite>("ScriviSpento", root.transform, -60, -440);
			m.scriviDimmed.renderer.enabled = false;
			var h = scrivi.gameObject.AddComponent<HandleChatButton>();
			h.ok = ok;
			h.text = ViewKit.Text("TestoMessaggio", scrivi.transform, 0, 0);
			h.infoMessaggi = ViewKit.Button("InfoMessaggi", root.transform, 310, -440, 100, 80);
			h.infoMessaggi.transform.localPosition += Vector3.back * 10;
			ViewKit.Text("NumeroMessaggi", h.infoMessaggi.transform, 0, 0);
			return root;
		}

		/// <summary>
		/// The list: VerticalScrollBehaviour moves its content root and drags the box itself. It is in
		/// the menu's list group, so a drag that starts on a row moves it too.
		/// </summary>
		static GameObject Scroll()
		{
			var t = ViewKit.Touchable("ScrollChat", null, 0, 0, 768, Window);
			t.InputGroup = MenuPrincipaleManager.GruppoLista;
			var d = t.gameObject.AddComponent<DragBoxBehaviour>();
			d.useLocalPosition = true;
			d.mayMoveOnX = false;
			d.SetDeceleration(false, false);
			var v = t.gameObject.AddComponent<VerticalScrollBehaviour>();
			v.inputCatcher = d;
			v.scrollContentRoot = ViewKit.Node("Contenuto", t.transform, 0, 0, -5).transform;
			v.upperLimit = (int)(Window / 2);
			return t.gameObject;
		}

		/// <summary>A recent opponent: the name first (the section reads the first text), the button (a direct child), the avatar and the new-message dot.</summary>
		static GameObject Riga()
		{
			var root = ViewKit.Node("RigaChat", null);
			var row = root.AddComponent<RowUtenteChat>();
			row.cellHeight = 90;
			var nome = ViewKit.Text("Nome", root.transform, -200, -45);
			var b = ViewKit.Button("ApriChat", root.transform, 0, -45, 760, 86);
			b.distanceThresholdActive = true;
			b.distanceThreshold = 20;
			NomeDaTesto.Add(b.gameObject, "Chat_", nome);
			Avatar(root.transform, -320, -45);
			row.notifica = ViewKit.Node("Notifica", root.transform, 300, -45, -1);
			row.notifica.transform.localScale = Vector3.zero;
			ViewKit.Text("Nuovo", row.notifica.transform, 0, 0, "(!)");
			return root;
		}

		/// <summary>A message, mine on the right, the partner's on the left; ChatBaloon lays it out below the cell's top.</summary>
		static GameObject Fumetto(string name, float x)
		{
			var root = ViewKit.Node(name, null);
			root.AddComponent<ChatRowCell>();
			var cb = root.AddComponent<ChatBaloon>();
			cb.baloon = ViewKit.Sliced("Fumetto", root.transform, x, 0, 450, 60);
			cb.baloon.anchor = tk2dBaseSprite.Anchor.UpperCenter;
			cb.text = ViewKit.Text("Messaggio", root.transform, x, 0);
			cb.textData = ViewKit.Text("Ora", root.transform, x, 0);
			cb.fit = root.AddComponent<FitTextMeshToWidth>();
			cb.fit.text = cb.text;
			return root;
		}

		public static Renderer Avatar(Transform parent, float x, float y)
		{
			var go = ViewKit.Node("Avatar", parent, x, y);
			go.AddComponent<CreatePlaneMeshClass>();
			return go.AddComponent<Renderer>();
		}
	}

	/// <summary>
	/// Names a list row's tappable object after the player its label shows (set when the row is
	/// built), so each row has its own name on the screen.
	/// </summary>
	public class NomeDaTesto : MonoBehaviour
	{
		public string prefisso;
		public tk2dTextMesh testo;

		public static void Add(GameObject go, string prefisso, tk2dTextMesh testo)
		{
			var n = go.AddComponent<NomeDaTesto>();
			n.prefisso = prefisso;
			n.testo = testo;
		}

		void Start()
		{
			name = prefisso + testo.text;
		}
	}
}
