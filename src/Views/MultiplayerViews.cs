using UnityEngine;
using R = GoogleFu.Testi.rowIds;

namespace Views
{
	/// <summary>
	/// A challenge: the board of a round (MultiplayerManager on the training board), the summary
	/// after a round (RiassuntoMatchMultiManager, with a page per achievement unlocked) and the
	/// summary of a challenge opened from the list (RiassuntoMultiManager). The board and the round
	/// summary sit at the origin and take input through the main camera, like the menu they replace
	/// on screen (the summary's own camera only shows it); the challenge summary is opened over the
	/// menu while its input is off, so it looks at its own region through its own camera.
	/// </summary>
	public static class MultiplayerViews
	{
		public const string Board = "Prefab/Multiplayer", RoundSummary = "Prefab/RiassuntoMatchMulti", Summary = "Prefab/RiassuntoMulti";
		public static readonly Vector3 Regione = new Vector3(12000, 0, 0);

		public static void Register()
		{
			Resources.Register(Board, () =>
			{
				var root = ViewKit.Node("Multiplayer", null, 0, 0, 500);
				var mm = root.AddComponent<MultiplayerManager>();
				mm.riassuntoPrefabPath = RoundSummary;
				TrainingViews.Tavola(mm);
				return root;
			});
			Resources.Register(RoundSummary, RiassuntoRound);
			Resources.Register("Prefab/PaginaAchiRiassunto", PaginaAchi);
			Resources.Register(Summary, Riassunto);
		}

		/// <summary>
		/// Page 1 (the round: points, numbers found, streak and path bars, the board with the longest
		/// path) at the origin, page 2 (the rounds' scores, helps left, play, rematch, abandon,
		/// statistics) and the statistics page 1000 to the right, the helps' info page 1100 above.
		/// The players and the way back to the menu stay on top of every page.
		/// </summary>
		static GameObject RiassuntoRound()
		{
			var root = ViewKit.Node("RiassuntoMatchMulti", null);
			var r = root.AddComponent<RiassuntoMatchMultiManager>();
			var t = root.transform;
			var cam = ViewKit.Node("CameraRiassuntoMatch", t, 0, 0, -100).AddComponent<Camera>();
			cam.orthographicSize = ViewKit.Ortho;
			cam.depth = -1;
			ViewKit.Testo("Titolo", t, 0, 480, R.RIASSUNTO_MATCH);
			r.back = ViewKit.Button("TornaAlMenu", t, -320, 470, 100, 70);
			r.back.GetComponent<TouchableBehavior>().isEscapeKey = true;
			r.back.transform.localScale = Vector3.zero;
			Giocatori(r, t, 410);
			r.particellare = Coriandoli(t);
			r.paginaAchiPrefab = ViewKit.Prefab("Prefab/PaginaAchiRiassunto");

			var p1 = ViewKit.Node("PaginaRound", t).transform;
			r.pm = ViewKit.Add<PunteggioManager>("Punteggio", p1, 0, 330);
			r.pm.cifre = new tk2dTextMesh[4];
			for (int i = 0; i < 4; i++)
				r.pm.cifre[i] = ViewKit.Text("Cifra" + i, r.pm.transform, 0, 0);
			ViewKit.Testo("CombinazioniTrovate", p1, 0, 270, R.COMBINAZIONI_TROVATE);
			r.numeroCombinazioniTk = ViewKit.Text("NumeroCombinazioni", p1, 0, 240);
			ViewKit.Testo("ComboMassima", p1, 0, 200, R.COMBO_MASSIMA);
			r.corretteSlice = ViewKit.Sliced("Barra1", p1, 0, 170, 0, 90);
			r.corretteDiFilaTk = ViewKit.Text("ComboOttenuta", p1, -60, 170);
			r.maxCorretteDiFilaTk = ViewKit.Text("ComboTotale", p1, 60, 170);
			ViewKit.Testo("CombinazionePiuLunga", p1, 0, 130, R.COMBINAZIONE_PIU_LUNGA);
			r.piuLungaSlice = ViewKit.Sliced("Barra2", p1, 0, 100, 0, 90);
			r.piuLungaTk = ViewKit.Text("CatenaPiuLunga", p1, -60, 100);
			r.maxPiuLungaTk = ViewKit.Text("CatenaMassima", p1, 60, 100);
			r.grafo = TrainingViews.Griglia("CasellaRiassunto", p1, -120, 75, false).ToArray();
			r.fpm = Condividi("CondividiRound", p1, 250, -330);
			r.goToPaginaDue = ViewKit.Button("Continua", p1, 0, -420, 300, 70, R.BOTTONE_CONTINUA);

			var p2 = ViewKit.Node("PaginaPunteggi", t, 1000, 0).transform;
			r.pagina = new[] { p1.gameObject, p2.gameObject };
			r.pagina2 = p2.gameObject;
			r.dataConclusione = Data(p2, 360);
			r.paprrm = Righe(p2, 290);
			r.air = TrainingViews.Aiuti(p2, -20);
			r.goSopra = ViewKit.Button("InfoAiuti", p2, 0, -140, 250, 70, R.HEADER_INFO_AIUTI);
			r.nextMatch = ViewKit.Button("ProssimoRound", p2, 0, -250, 250, 70, R.GIOCA_CAPS);
			r.giocaDimmed = Spento("GiocaSpento", p2, -250, R.GIOCA_CAPS);
			r.rivincita = ViewKit.Button("Rivincita", p2, 0, -250, 250, 70, R.RIVINCITA_BUTTON);
			r.rivincitaDimmed = Spento("RivincitaSpento", p2, -250, R.RIVINCITA_BUTTON);
			r.fpmSfidaFinita = Condividi("CondividiSfida", p2, 280, -250);
			r.abbandonaSfidaBB = ViewKit.Button("AbbandonaSfida", p2, -180, -360, 250, 70, R.BOTTONE_ABBANDONA);
			r.statisticheBB = ViewKit.Button("StatisticheSfida", p2, 180, -360, 250, 70, R.STATISTICHE_BUTTON);
			r.pallaRiassunto = Palla(p2, 0);
			r.ms = Statistiche(t);
			r.pagina3 = r.ms.gameObject;

			r.paginaSopra = ViewKit.Node("PaginaSopra", t, 0, 1100, -10);
			ViewKit.Testo("InfoAiutiTesto", r.paginaSopra.transform, 0, 100, R.LABEL_INFO_AIUTI);
			r.goSotto = ViewKit.Button("ChiudiInfoAiuti", r.paginaSopra.transform, 0, -300, 250, 70, R.BOTTONE_CONTINUA);
			return root;
		}

		/// <summary>An unlocked achievement's page (PaginaAchiPopup): it slides in at the origin, its button goes on.</summary>
		static GameObject PaginaAchi()
		{
			var root = ViewKit.Node("PaginaAchi", null);
			var p = root.AddComponent<PaginaAchiPopup>();
			var t = root.transform;
			p.titoloAchi = ViewKit.Text("TitoloAchievement", t, 0, 250);
			p.toBounce = ViewKit.Add<tk2dSprite>("IconaAchievement", t, 0, 150).gameObject;
			p.creditiPiu = ViewKit.Text("CreditiAchievement", t, 0, 80);
			p.descrizioneAchi = ViewKit.Text("DescrizioneAchievement", t, 0, 0);
			p.facebook = Condividi("CondividiAchievement", t, 0, -150);
			p.button = ViewKit.Button("ContinuaAchievement", t, 0, -300, 300, 70, R.BOTTONE_CONTINUA);
			p.toccaPerContinuare = ViewKit.Testo("ToccaPerContinuare", t, 0, -400, R.TOCCA_PER_CONTINUARE_CAPS).gameObject;
			return root;
		}

		/// <summary>
		/// buttons: 0 close, 1 play, 2 abandon, 3 statistics, 4 rematch. Page 1 at the region, the
		/// statistics 1000 to its right, the helps' info page 1100 above.
		/// </summary>
		static GameObject Riassunto()
		{
			var root = ViewKit.Node("RiassuntoMulti", null, Regione.x, Regione.y);
			var rm = root.AddComponent<RiassuntoMultiManager>();
			var t = root.transform;
			rm.fme = ViewKit.InputCamera("CameraRiassuntoMulti", t, 0, 0, 10);
			rm.fme.tag = "CameraRiassuntoMulti";
			rm.particellare = Coriandoli(t);

			var p1 = ViewKit.Node("PaginaSfida", t).transform;
			rm.pagina1 = p1.gameObject;
			Giocatori(rm, p1, 410);
			rm.dataConclusione = Data(p1, 350);
			rm.round = Righe(p1, 280);
			rm.air = TrainingViews.Aiuti(p1, -30);
			rm.infoRiassunto = ViewKit.Button("InfoAiuti", p1, 0, -150, 250, 70, R.HEADER_INFO_AIUTI);
			rm.giocaDimmed = Spento("GiocaSpento", p1, -250, R.GIOCA_CAPS);
			rm.rivincitaDimmed = Spento("RivincitaSpento", p1, -250, R.RIVINCITA_BUTTON);
			rm.fpmSfidaFinita = Condividi("CondividiSfida", p1, 280, -250);
			// The ball goes to (0, 230, -320) once over: its holder is 400 deep, so it stays before the camera.
			rm.pallaRiassunto = Palla(ViewKit.Node("Palla", p1, 0, 0, 400).transform, 0);
			rm.buttons = new[] {
				ViewKit.Button("ChiudiRiassunto", t, -320, 470, 100, 70),
				ViewKit.Button("Gioca", p1, 0, -250, 250, 70, R.GIOCA_CAPS),
				ViewKit.Button("AbbandonaSfida", p1, -180, -370, 250, 70, R.BOTTONE_ABBANDONA),
				ViewKit.Button("StatisticheSfida", p1, 180, -370, 250, 70, R.STATISTICHE_BUTTON),
				ViewKit.Button("Rivincita", p1, 0, -250, 250, 70, R.RIVINCITA_BUTTON)
			};
			rm.buttons[0].GetComponent<TouchableBehavior>().isEscapeKey = true;
			rm.ms = Statistiche(t);
			rm.pagina2 = rm.ms.gameObject;

			rm.paginaSopra = ViewKit.Node("PaginaSopra", t, 0, 1100, -10);
			ViewKit.Testo("InfoAiutiTesto", rm.paginaSopra.transform, 0, 100, R.LABEL_INFO_AIUTI);
			rm.chiudiInfoAiuti = ViewKit.Button("ChiudiInfoAiuti", rm.paginaSopra.transform, 0, -300, 250, 70, R.BOTTONE_CONTINUA);
			return root;
		}

		/// <summary>
		/// The two players into m's fields (both summaries name them alike): P0 on the left, P1 on the
		/// right, each an avatar and a button with the name that opens the profile, its crown above.
		/// </summary>
		static void Giocatori(dynamic m, Transform parent, float y)
		{
			var profili = new ButtonBehaviour[2];
			for (int i = 1; i <= 2; i++)
			{
				float x = i == 1 ? -200 : 200;
				var avatar = ViewKit.Node("Avatar" + i, parent, x, y + 60);
				var mesh = ViewKit.Add<CreatePlaneMeshClass>("Immagine", avatar.transform);
				var profilo = profili[i - 1] = ViewKit.Button("Profilo" + i, parent, x, y, 280, 60);
				var corona = ViewKit.Add<tk2dSprite>("Corona", profilo.transform, 0, 45).gameObject;
				corona.transform.localScale = Vector3.zero;
				if (i == 1)
				{
					m.avatar1parent = avatar;
					m.avatar1mesh = mesh;
					m.avatar1renderer = mesh.gameObject.AddComponent<Renderer>();
					m.username1 = ViewKit.Text("Nome", profilo.transform, 0, 0);
					m.corona1 = corona;
				}
				else
				{
					m.avatar2parent = avatar;
					m.avatar2mesh = mesh;
					m.avatar2renderer = mesh.gameObject.AddComponent<Renderer>();
					m.username2 = ViewKit.Text("Nome", profilo.transform, 0, 0);
					m.corona2 = corona;
				}
			}
			m.profiloButton = profili;
		}

		/// <summary>The three rounds' scores and their total, one row each (P0 pink on the left, P1 blue on the right).</summary>
		static PaPRiassuntoRoundManager[] Righe(Transform parent, float y)
		{
			var righe = new PaPRiassuntoRoundManager[4];
			for (int i = 0; i < 4; i++)
			{
				var r = righe[i] = PaPViews.Barra(i < 3 ? "Round" + (i + 1) : "Totale", parent, y - 70 * i);
				ViewKit.Testo("Titolo", r.transform, 0, 25, i < 3 ? R.RIASSUNTO_ROUND_1 + i : R.TOTALE_CAPS);
			}
			return righe;
		}

		/// <summary>MatchStatistic's page, 1000 to the right: the rating graph (start and end, labelled) and the two bars.</summary>
		static MatchStatistic Statistiche(Transform parent)
		{
			var ms = ViewKit.Add<MatchStatistic>("PaginaStatistiche", parent, 1000, 0);
			var t = ms.transform;
			ViewKit.Testo("StatisticheTitolo", t, 0, 400, R.STATISTICHE_CAPS);
			ms.graph = ViewKit.Add<DiagramLinearBehaviour>("Grafico", t, 0, 220);
			ms.graph.boxSize = new Vector3(700, 200, 0);
			// Build places the graph by boxCenter in world space: where it is when the page is built.
			ms.graph.boxCenter = ms.graph.transform.position;
			ms.graph.defaultPoint.enableTextLabel = true;
			ms.graph.defaultPoint.addValueYToText = true;
			ViewKit.Testo("CombinazioniTrovate", t, 0, 80, R.COMBINAZIONI_TROVATE);
			ms.numeroCombinazioniTk = ViewKit.Text("NumeroCombinazioni", t, 0, 50);
			ViewKit.Testo("ComboMassima", t, 0, 0, R.COMBO_MASSIMA);
			ms.corretteSlice = ViewKit.Sliced("Barra1", t, 0, -30, 0, 90);
			ms.corretteDiFilaTk = ViewKit.Text("ComboOttenuta", t, -60, -30);
			ms.maxCorretteDiFilaTk = ViewKit.Text("ComboTotale", t, 60, -30);
			ViewKit.Testo("CombinazionePiuLunga", t, 0, -80, R.COMBINAZIONE_PIU_LUNGA);
			ms.piuLungaSlice = ViewKit.Sliced("Barra2", t, 0, -110, 0, 90);
			ms.piuLungaTk = ViewKit.Text("CatenaPiuLunga", t, -60, -110);
			ms.maxPiuLungaTk = ViewKit.Text("CatenaMassima", t, 60, -110);
			return ms;
		}

		/// <summary>The date the challenge ended: shown once it is over.</summary>
		static tk2dTextMesh Data(Transform parent, float y)
		{
			var d = ViewKit.Text("DataConclusione", parent, 0, y);
			d.renderer.enabled = false;
			return d;
		}

		/// <summary>A button shown dimmed: its image and label, hidden until the code shows it.</summary>
		static GameObject Spento(string name, Transform parent, float y, R label)
		{
			var s = ViewKit.Add<tk2dSprite>(name, parent, 0, y, 1);
			ViewKit.Testo(name + "Testo", s.transform, 0, 0, label);
			s.transform.localScale = Vector3.zero;
			return s.gameObject;
		}

		/// <summary>The messages and rating won, once the challenge is over; it waits out of sight.</summary>
		static GameObject Palla(Transform parent, float z)
		{
			var palla = ViewKit.Add<tk2dSprite>("PallaRiassunto", parent, 0, 5000, z);
			ViewKit.Text("PallaTesto", palla.transform, 0, 0);
			return palla.gameObject;
		}

		static FacebookPostManager Condividi(string name, Transform parent, float x, float y)
		{
			var b = ViewKit.Button(name, parent, x, y, 160, 70);
			ViewKit.Text(name + "Testo", b.transform, 0, 0, "Facebook");
			return b.gameObject.AddComponent<FacebookPostManager>();
		}

		static GameObject[] Coriandoli(Transform parent)
		{
			var c = new[] { ViewKit.Node("Coriandoli1", parent), ViewKit.Node("Coriandoli2", parent) };
			c[0].SetActive(false);
			c[1].SetActive(false);
			return c;
		}
	}
}
