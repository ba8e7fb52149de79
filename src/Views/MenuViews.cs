/*
 * Registers the builders for the main menu and the list rows it fills, each building a GameObject
 * tree through ViewKit and setting the fields of the components it adds. Menu fetches the row and
 * header builders with ViewKit.Prefab under the same paths registered here, and hands them to
 * MenuPrincipaleManager and ScrollAmiciFacebook to instantiate. The helpers keep rows and lists
 * alike: Riga and Bottone make taps ignore drags past 20 units, Scroll drags only vertically, and
 * every list touchable joins MenuPrincipaleManager.GruppoLista.
 */
using UnityEngine;
using R = GoogleFu.Testi.rowIds;

namespace Views
{
	/// <summary>
	/// The main menu (GlobalManager.mainMenuPrefab, tag "MenuPrincipale") and its rows. The menu
	/// takes input through the scene's main camera, so GlobalManager.fmp switches it on and off.
	/// Pages rest 768 units to the right and slide in to x = 0; rows and list scrolls sit deep
	/// (z 880) so the bars and the buttons in front of them take the taps first.
	/// </summary>
	public static class MenuViews
	{
		public static void Register()
		{
			Resources.Register("Prefab/MenuPrincipale", Menu);
			Resources.Register("Prefab/AvatarHandler", () => ViewKit.Add<AvatarHandler>("AvatarHandler", null).gameObject);

			// A challenge: opponent and state; the row opens the summary, the two buttons accept and refuse, or dismiss.
			Resources.Register("Prefab/RigaSfida", () =>
			{
				// The row's own ButtonBehaviour from Riga is buttons[0], so a tap on the row is
				// index 0, accept is 1 and refuse is 2.
				var gl = Riga("RigaSfida").gameObject.AddComponent<GenericLinker>();
				gl.textMeshes = new[] { ViewKit.Text("Avversario", gl.transform, -300, 10), ViewKit.Text("Stato", gl.transform, -300, -25) };
				gl.buttons = new[] { gl.GetComponent<ButtonBehaviour>(), Bottone("Accetta", gl.transform, 170), Bottone("Rifiuta", gl.transform, 300) };
				return gl.gameObject;
			});
			Resources.Register("Prefab/RigaAllenamento", () =>
			{
				var ab = Riga("RigaAllenamento").gameObject.AddComponent<AllenamentoButton>();
				ab.text = ViewKit.Text("Titolo", ab.transform, -300, 10);
				ab.text1 = ViewKit.Text("Punti", ab.transform, -300, -25);
				ab.x = Bottone("X", ab.transform, 300);
				return ab.gameObject;
			});
			Resources.Register("Prefab/IntestazioneSezione", () =>
			{
				// At width 768, the title's x of -360 sits 24 units in from the left edge (768 / 2
				// = 384).
				var s = ViewKit.Sliced("IntestazioneSezione", null, 0, 0, 768, 50);
				ViewKit.Text("Titolo", s.transform, -360, 0);
				return s.gameObject;
			});
			Resources.Register("Prefab/RigaClassifica", () =>
			{
				var root = ViewKit.Node("RigaClassifica", null);
				var gl = root.AddComponent<GenericLinker>();
				// textMeshes order is position, player, score, at x -340, -200 and 250.
				gl.textMeshes = new[] { ViewKit.Text("Posizione", root.transform, -340, 0), ViewKit.Text("Giocatore", root.transform, -200, 0), ViewKit.Text("Punteggio", root.transform, 250, 0) };
				var ul = root.AddComponent<UtenteLeaderboard>();
				// The avatar at -250 falls between the position at -340 and the name at -200.
				ul.r = Avatar(root.transform, -250);
				ul.linea = ViewKit.Sliced("Linea", root.transform, 0, -18, 768, 2).gameObject;
				// The row is returned inactive, so its copies stay hidden until something
				// activates them.
				root.SetActive(false);
				return root;
			});

			// ScrollAmiciFacebook's row (AmicoFacebook) and its sticky header.
			Resources.Register("Prefab/AmicoFacebook", () =>
			{
				var af = Riga("AmicoFacebook").gameObject.AddComponent<AmicoFacebook>();
				af.tk = ViewKit.Text("Nome", af.transform, -250, 0);
				af.r = Avatar(af.transform, -320);
				af.bb = Bottone("Gioca", af.transform, 270);
				// The Gioca button gets a sliced sprite of 160 by 70, wider than the 110 by 70
				// Bottone builds it with.
				af.bb.gameObject.AddComponent<tk2dSlicedSprite>().dimensions = new Vector2(160, 70);
				ViewKit.Text("Azione", af.bb.transform, 0, 0);
				return af.gameObject;
			});
			Resources.Register("Prefab/SliceNero", () =>
			{
				var s = ViewKit.Sliced("SliceNero", null, 0, 0, 768, 30);
				ViewKit.Text("Titolo", s.transform, -360, 0);
				return s.gameObject;
			});
		}

		static GameObject Menu()
		{
			var root = ViewKit.Node("MenuPrincipale", null);
			root.tag = "MenuPrincipale";
			var m = root.AddComponent<MenuPrincipaleManager>();
			m.tastiera = root.AddComponent<OpenKeyboard>();
			m.tastiera.colorInsert = Color.white;
			m.tastiera.colorEmpty = Color.gray;
			m.rigaSfidaPrefab = ViewKit.Prefab("Prefab/RigaSfida");
			m.rigaAllenamentoPrefab = ViewKit.Prefab("Prefab/RigaAllenamento");
			m.intestazionePrefab = ViewKit.Prefab("Prefab/IntestazioneSezione");
			m.rigaClassificaPrefab = ViewKit.Prefab("Prefab/RigaClassifica");

			// The bar on top of every page: coins and back.
			m.textCrediti = ViewKit.Text("Crediti", root.transform, 300, 470);
			// The back button starts inactive.
			m.indietro = ViewKit.Button("Indietro", root.transform, -320, 470, 100, 70);
			m.indietro.GetComponent<TouchableBehavior>().isEscapeKey = true;
			m.indietro.gameObject.SetActive(false);

			// 1: the challenge list and the sections' buttons
			var p = m.paginaUno = ViewKit.Node("Pagina1", root.transform);
			// The list is created at y 250, then pushed to z 885, deeper than the bottom buttons.
			var lista = ViewKit.Touchable("ListaSfide", p.transform, 0, 250, 768, 640);
			lista.transform.localPosition = new Vector3(0, 250, 885);
			// A collider 640 high centred at -320 hangs below the touchable's origin, so the area
			// spans page y 250 down to -390 instead of being centred on it.
			lista.GetComponent<BoxCollider>().center = new Vector3(0, -320, 0);
			lista.InputGroup = MenuPrincipaleManager.GruppoLista;
			m.scroll = Scroll(lista);
			m.scroll.returnToStartPosition = true;
			var al = lista.gameObject.AddComponent<AggiornamentoLista>();
			al.text = ViewKit.Text("Aggiorna", lista.transform, 0, 30);
			// The small loading sprite sits at x -200, beside the refresh label at x 0, and starts
			// inactive.
			al.miniLoading = ViewKit.Add<tk2dSprite>("MiniCaricamento", lista.transform, -200, 30).gameObject;
			al.miniLoading.SetActive(false);
			// The six section buttons sit at x -320, -192, -64, 64, 192 and 320: 128 apart and 120
			// wide, leaving an 8-unit gap.
			m.nuovaPartita = ViewKit.Button("NuovaPartita", p.transform, -320, -460, 120, 80, R.NUOVA_PARTITA);
			m.classifica = ViewKit.Button("Classifica", p.transform, -192, -460, 120, 80, R.CLASSIFICA_MONDIALE_CAPS);
			m.statistiche = ViewKit.Button("Statistiche", p.transform, -64, -460, 120, 80, R.STATISTICHE_CAPS);
			// The achievements button is assigned inside the Text call, which labels it with a
			// fixed string, not a translated row.
			ViewKit.Text("AchievementsTesto", (m.achievements = ViewKit.Button("Achievements", p.transform, 64, -460, 120, 80)).transform, 0, 0, "Achievements");
			var chat = m.chat = ViewKit.Button("Chat", p.transform, 192, -460, 120, 80);
			ViewKit.Text("ChatTesto", chat.transform, 0, 0, "Chat");
			m.bollinoRosso = ViewKit.Add<tk2dSprite>("BollinoRosso", chat.transform, 45, 30).gameObject;
			ViewKit.Text("BollinoTesto", m.bollinoRosso.transform, 0, 0, "(!)");
			// The red dot is hidden by zero scale, not deactivation, so it stays active and only
			// its scale shows it.
			m.bollinoRosso.transform.localScale = Vector3.zero;
			m.impostazioni = ViewKit.Button("Impostazioni", p.transform, 320, -460, 120, 80, R.SETTINGS_CAPS);

			// 2: a new game
			p = m.paginaDue = Pagina("Pagina2", root, R.HEADER_MENU_NUOVA_PARTITA);
			// These buttons are 100 units apart, with a wider gap of 140 between the search and
			// the training button.
			m.giocaConFacebook = ViewKit.Button("GiocaConFacebook", p.transform, 0, 280, 500, 80, R.GIOCA_CON_FACEBOOK);
			m.giocaConAmici = ViewKit.Button("GiocaConAmici", p.transform, 0, 180, 500, 80, R.AMICI_CAPS);
			m.giocaConRecenti = ViewKit.Button("GiocaConRecenti", p.transform, 0, 80, 500, 80, R.GIOCA_CON_RECENTI);
			m.giocaConCasuale = ViewKit.Button("GiocaConCasuale", p.transform, 0, -20, 500, 80, R.GIOCA_CON_RANDOM);
			m.cercaUtente = ViewKit.Button("CercaUtente", p.transform, 0, -120, 500, 80, R.CERCA_UTENTE);
			m.allenamento = ViewKit.Button("Allenamento", p.transform, 0, -260, 500, 80, R.ALLENAMENTO);
			m.passAndPlay = ViewKit.Button("PassAndPlay", p.transform, 0, -360, 500, 80, R.PASS_AND_PLAY);

			// 3: the search
			p = m.paginaTre = Pagina("Pagina3", root, R.RICERCA_UTENTE_CAPS);
			m.istruzioniRicerca = ViewKit.Testo("Istruzioni", p.transform, 0, 300, R.ISTRUZIONI_RICERCA);
			m.campoRicerca = ViewKit.Button("CampoRicerca", p.transform, 0, 180, 500, 80);
			m.testoRicerca = ViewKit.Text("TestoRicerca", m.campoRicerca.transform, 0, 0);
			m.cerca = ViewKit.Button("Cerca", p.transform, 0, 60, 300, 80, R.CERCA_CAPS);

			// 4: Facebook friends; 6: friends, recent opponents, players found
			m.paginaQuattro = Pagina("Pagina4", root, null);
			// Pages 4 and 6 get no title (null); each gets its own ScrollAmiciFacebook list from
			// Amici.
			m.amiciFacebook = Amici(m.paginaQuattro.transform);
			m.paginaSei = Pagina("Pagina6", root, null);
			m.amici = Amici(m.paginaSei.transform);

			// 5: the leaderboard
			p = m.paginaCinque = Pagina("Pagina5", root, R.CLASSIFICA_MONDIALE_CAPS);
			ViewKit.Testo("LaTuaPosizione", p.transform, -300, 360, R.TUO_PUNTEGGIO_LEADERBOARD_CAPS);
			m.miaPosizione = ViewKit.Text("MiaPosizione", p.transform, 150, 360);
			m.classificaMondo = ViewKit.Button("Mondo", p.transform, -150, 290, 250, 60, R.MONDO_CAPS);
			m.classificaAmici = ViewKit.Button("AmiciClassifica", p.transform, 150, 290, 250, 60, R.AMICI_CAPS);
			// The rows hang from the top of a window that drags them (in the lists' group).
			var finestra = ViewKit.Touchable("ListaClassifica", p.transform, 0, -90, 768, 640);
			// The window goes into the lists' group, like the challenge list.
			finestra.InputGroup = MenuPrincipaleManager.GruppoLista;
			var scorri = m.scrollClassifica = finestra.gameObject.AddComponent<VerticalScrollBehaviour>();
			// The DragBoxBehaviour on the same touchable catches the drags; mayExitBounds is off.
			scorri.inputCatcher = Scroll(finestra);
			scorri.inputCatcher.mayExitBounds = false;
			// The content root sits at z -5, in front of the window it scrolls in.
			scorri.scrollContentRoot = ViewKit.Node("Contenuto", finestra.transform, 0, 0, -5).transform;
			// The window is centred at y -90 and 640 high, so its top edge is at local 320 (page y
			// 230); rows start there.
			m.righeClassifica = ViewKit.Node("RigheClassifica", scorri.scrollContentRoot, 0, 320).transform;
			m.testoNessunAmico = ViewKit.Text("NessunAmico", p.transform, 0, 100);
			m.testoNessunAmico.gameObject.SetActive(false);
			return root;
		}

		static GameObject Pagina(string name, GameObject root, R? titolo)
		{
			// Every page starts at x 768, one screen width to the right.
			var p = ViewKit.Node(name, root.transform, 768, 0);
			// The title is optional; a null R? builds the page without one.
			if (titolo != null)
				ViewKit.Testo("Titolo", p.transform, 0, 400, titolo.Value);
			return p;
		}

		/// <summary>A row of a list: the whole row can be tapped, a tap that became a drag does not count.</summary>
		static ButtonBehaviour Riga(string name)
		{
			// The row is 760 wide, 8 narrower than the 768 of the pages.
			var b = ViewKit.Touchable(name, null, 0, 0, 760, 86).gameObject.AddComponent<ButtonBehaviour>();
			b.distanceThresholdActive = true;
			b.distanceThreshold = 20;
			return b;
		}

		/// <summary>A button in front of its row (whose name the menu sets per player).</summary>
		static ButtonBehaviour Bottone(string name, Transform row, float x)
		{
			var b = ViewKit.Button(name, row, x, 0, 110, 70);
			// The position ViewKit.Button set is replaced with z -1, one unit nearer than the row,
			// so the button sits in front of it.
			b.transform.localPosition = new Vector3(x, 0, -1);
			b.distanceThresholdActive = true;
			b.distanceThreshold = 20;
			return b;
		}

		static Renderer Avatar(Transform row, float x)
		{
			var go = ViewKit.Node("Avatar", row, x, 0);
			go.AddComponent<CreatePlaneMeshClass>();
			// The Renderer is what the row components keep as r.
			return go.AddComponent<Renderer>();
		}

		static DragBoxBehaviour Scroll(TouchableBehavior t)
		{
			var d = t.gameObject.AddComponent<DragBoxBehaviour>();
			// The drag moves the local position, and mayMoveOnX off keeps it vertical.
			d.useLocalPosition = true;
			d.mayMoveOnX = false;
			d.SetDeceleration(false, false);
			return d;
		}

		/// <summary>
		/// A ScrollAmiciFacebook: its scroll rests at (0, 280, 880) with a 720-high window below,
		/// where ClearList puts it back; sticky headers in front of it.
		/// </summary>
		static ScrollAmiciFacebook Amici(Transform page)
		{
			var saf = ViewKit.Add<ScrollAmiciFacebook>("ScrollAmici", page);
			saf.amicoFb = ViewKit.Prefab("Prefab/AmicoFacebook");
			saf.sliceNero = ViewKit.Prefab("Prefab/SliceNero");
			saf.loading = ViewKit.Node("Caricamento", page);
			var t = ViewKit.Touchable("ElencoGiocatori", page, 0, 280, 768, 720);
			t.transform.localPosition = new Vector3(0, 280, 880);
			// The 720-high collider centred at -355 spans from 5 above the touchable down to 715
			// below, page y 285 to -435.
			t.GetComponent<BoxCollider>().center = new Vector3(0, -355, 0);
			t.InputGroup = MenuPrincipaleManager.GruppoLista;
			var d = Scroll(t);
			d.useBoxArea = true;
			// The box area's centre y of -75 is 280 - 355, the collider's centre in page
			// coordinates, with the same 768 by 720 size.
			d.boxArea = new Bounds(new Vector3(0, -75, 880), new Vector3(768, 720, 1000));
			saf.scroll = t.gameObject;
			// The titles sit at z 870, 10 units in front of the list at 880.
			saf.ltm = ViewKit.Add<ListTitleManager>("Titoli", page, 0, 280, 870);
			saf.testoNoAmici = ViewKit.Text("NessunAmico", page, 0, 100);
			// The no-friends text is built inactive.
			saf.testoNoAmici.gameObject.SetActive(false);
			return saf;
		}
	}
}
