using System.Collections.Generic;
using UnityEngine;
using R = GoogleFu.Testi.rowIds;

namespace Views
{
	/// <summary>
	/// Training: the board of a round (AllenamentoManager), the round summary (RiassuntoMatchManager)
	/// and the preview of a saved set (AnteprimaAllenamento). The board and the summary sit at the
	/// origin and take input through the main camera, like the menu they replace on screen; the
	/// board's plancia is in its own input group, seen by the board's own camera, so it receives the
	/// finger that the tiles above it receive too.
	/// </summary>
	public static class TrainingViews
	{
		public const string Board = "Prefab/Allenamento", Summary = "Prefab/RiassuntoMatch", Preview = "Prefab/AnteprimaAllenamento";

		public static void Register()
		{
			Resources.Register(Board, Allenamento);
			Resources.Register(Summary, Riassunto);
			Resources.Register(Preview, Anteprima);
		}

		/// <summary>
		/// One tile: its sprite, its number and the bonus badge (with the badge's text below it).
		/// A board tile is a button that a finger sliding onto it presses.
		/// </summary>
		static Casella Casella(string name, Transform parent, float x, float y, bool touchable)
		{
			var go = ViewKit.Node(name, parent, x, y);
			var c = go.AddComponent<Casella>();
			c.mySprite = go.AddComponent<tk2dSprite>();
			c.testo = ViewKit.Text("Numero", go.transform, 0, 0);
			c.bonusSprite = ViewKit.Add<tk2dSprite>("Bonus", go.transform, 30, 30, -1);
			ViewKit.Text("BonusTesto", c.bonusSprite.transform, 0, 0);
			c.adiacenti = new List<Casella>();
			if (touchable)
			{
				go.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
				go.AddComponent<TouchableBehavior>();
				go.AddComponent<ButtonBehaviour>().isOnlyPressOn = false;
			}
			return c;
		}

		/// <summary>4x4 tiles, row-major (Casella0 top left); the neighbours are the tiles above, below, left and right.</summary>
		internal static List<Casella> Griglia(string name, Transform parent, float y, float step, bool touchable)
		{
			var caselle = new List<Casella>();
			for (int i = 0; i < 16; i++)
				caselle.Add(Casella(name + i, parent, (i % 4 - 1.5f) * step, y - (i / 4 - 1.5f) * step, touchable));
			for (int i = 0; i < 16; i++)
				foreach (int j in new[] { i - 4, i + 4, i % 4 > 0 ? i - 1 : -1, i % 4 < 3 ? i + 1 : -1 })
					if (j >= 0 && j < 16)
						caselle[i].adiacenti.Add(caselle[j]);
			return caselle;
		}

		static GreenManager Anello(GameObject go)
		{
			var g = go.AddComponent<GreenManager>();
			g.depth1 = ViewKit.Node("Meta1", go.transform);
			g.depth2 = ViewKit.Node("Meta2", go.transform);
			g.sprite1 = g.depth1.AddComponent<tk2dClippedSprite>();
			g.sprite2 = g.depth2.AddComponent<tk2dClippedSprite>();
			return g;
		}

		/// <summary>A help button: its normal, pressed and dimmed images (GestoreBottoneAiuto) and its name.</summary>
		static ButtonBehaviour Aiuto(string name, Transform parent, float x, float y, R label)
		{
			var b = ViewKit.Button(name, parent, x, y, 150, 90);
			var g = b.gameObject.AddComponent<GestoreBottoneAiuto>();
			g.normal = ViewKit.Add<tk2dSprite>("Normale", b.transform);
			g.press = ViewKit.Add<tk2dSprite>("Premuto", b.transform);
			g.dimmed = ViewKit.Add<tk2dSprite>("Spento", b.transform);
			g.dimmed.transform.localScale = Vector3.zero;
			g.box = b.GetComponent<BoxCollider>();
			ViewKit.Testo(name + "Testo", b.transform, 0, -60, label);
			return b;
		}

		static GameObject Allenamento()
		{
			// 500 deep, so the quit popup (200 towards the camera) is still in front of the camera.
			var root = ViewKit.Node("Allenamento", null, 0, 0, 500);
			var am = root.AddComponent<AllenamentoManager>();
			am.riassuntoMatchPath = Summary;
			am.back = ViewKit.Button("Indietro", root.transform, -320, 460, 100, 70);
			am.back.GetComponent<TouchableBehavior>().isEscapeKey = true;
			Tavola(am);
			return root;
		}

		/// <summary>
		/// The board of a round under am's object, into am's fields: AllenamentoManager (training)
		/// and MultiplayerManager (a challenge) name them alike.
		/// </summary>
		internal static void Tavola(dynamic am)
		{
			Transform t = am.transform;
			ViewKit.Testo("PuntiEtichetta", t, -250, 410, R.PUNTI);
			am.puntiText = ViewKit.Text("Punti", t, -250, 370, "0");
			ViewKit.Testo("TempoEtichetta", t, 250, 410, R.TEMPO);
			am.tempoText = ViewKit.Text("Tempo", t, 250, 370, "2:00");
			am.daTrovareText = ViewKit.Text("DaTrovare", t, 0, 330, "0");
			am.gm = Anello(ViewKit.Node("Anello", t, 0, 330, 1));
			am.sommaParzialeText = ViewKit.Text("SommaParziale", t, 0, 250, "0");
			am.bcm = ViewKit.Add<BarraComboManager>("BarraCombo", t, 0, 190);
			am.bcm.comboText = ViewKit.Text("Combo", am.bcm.transform, 0, 0);
			am.bcm.livelli = new GameObject[3];
			for (int i = 0; i < 3; i++)
				am.bcm.livelli[i] = ViewKit.Add<tk2dSprite>("Livello" + i, am.bcm.transform, 100 + 40 * i, 0).gameObject;
			ViewKit.Add<PallaManager>("Palla", t, 300, 250).palla = ViewKit.Add<tk2dSprite>("PallaSprite", t, 300, 250);

			// The plancia lies under the tiles: it receives the same finger and submits the path when it is lifted.
			am.plancia = ViewKit.Touchable("Plancia", t, 0, -100, 500, 500);
			am.plancia.transform.localPosition += Vector3.forward * 10;
			am.plancia.InputGroup = "Plancia";
			ViewKit.InputCamera("CameraPlancia", t, 0, 0, 0).ActiveGroups = new List<string>() { "Plancia" };
			am.matrice = Griglia("Casella", t, -100, 120, true);
			am.selezionati = new List<Casella>();

			am.aiutoStriscia = Aiuto("AiutoStriscia", t, -220, -420, R.AIUTO_3_NOME);
			am.aiutoStriscia.GetComponent<GestoreBottoneAiuto>().SetDimmed(true);
			am.aiutoDoppio = Aiuto("AiutoDoppio", t, 0, -420, R.AIUTO_2_NOME);
			am.aiutoStop = Aiuto("AiutoStop", t, 220, -420, R.AIUTO_4_NOME);
			Anello(am.aiutoStop.gameObject);

			am.freeze = ViewKit.Add<tk2dSprite>("Freeze", t, 0, -100, -5);
			am.freeze.transform.localScale = Vector3.zero;
			am.stelline = ViewKit.Node("Stelline", t);
			// The cover takes every touch during the countdown; then it leaves the screen.
			am.copriPartita = ViewKit.Touchable("CopriPartita", t, 0, 0, 768, 1024).gameObject;
			am.copriPartita.transform.localPosition += Vector3.back * 5;
			am.testoCountdown = ViewKit.Text("Countdown", am.copriPartita.transform, 0, 0, "3");
			// The path hint tints its tiles from green to yellow.
			am.startAiuto = new Color(0.3f, 0.8f, 0.3f, 1);
			am.endAiuto = new Color(1, 0.85f, 0.2f, 1);
		}

		/// <summary>
		/// Page 1 (score, the three rounds and the board with the longest path) rests at (0, 0, 500),
		/// page 2 (the counts, bars and helps left) 1000 to its right, the helps' info page 1100 above;
		/// Next and Menu stay below both pages.
		/// </summary>
		static GameObject Riassunto()
		{
			var root = ViewKit.Node("RiassuntoMatch", null);
			var rm = root.AddComponent<RiassuntoMatchManager>();
			rm.allenamentoPrefabPath = Board;
			var t = root.transform;
			ViewKit.Testo("Titolo", t, 0, 470, R.RIASSUNTO_MATCH);
			rm.prossimoMatch = ViewKit.Button("ProssimoMatch", t, -150, -450, 250, 70, R.AVANTI);
			rm.menu = ViewKit.Button("Menu", t, 150, -450, 250, 70, R.BOTTONE_MENU);

			var p1 = rm.pagina1 = ViewKit.Node("Pagina1", t, 0, 0, 500);
			rm.pm = ViewKit.Add<PunteggioManager>("Punteggio", p1.transform, 0, 400);
			rm.pm.cifre = new tk2dTextMesh[4];
			for (int i = 0; i < 4; i++)
				rm.pm.cifre[i] = ViewKit.Text("Cifra" + i, rm.pm.transform, 0, 0);
			rm.parziale = new tk2dSlicedSprite[3];
			var punteggi = new tk2dTextMesh[3];
			for (int i = 0; i < 3; i++)
			{
				ViewKit.Testo("Round" + i, p1.transform, -240 + 240 * i, 330, R.RIASSUNTO_ROUND_1 + i);
				rm.parziale[i] = ViewKit.Sliced("Parziale" + i, p1.transform, -240 + 240 * i, 290, 200, 50);
				punteggi[i] = ViewKit.Text("PunteggioRound" + i, p1.transform, -240 + 240 * i, 290, "-");
			}
			rm.punteggio1 = punteggi[0];
			rm.punteggio2 = punteggi[1];
			rm.punteggio3 = punteggi[2];
			ViewKit.Testo("TotaleEtichetta", p1.transform, -150, 220, R.TOTALE_CAPS);
			rm.totaleSlice = ViewKit.Sliced("TotaleSlice", p1.transform, 100, 220, 200, 50);
			rm.totale = ViewKit.Text("Totale", p1.transform, 100, 220, "0");
			rm.caselle = Griglia("CasellaRiassunto", p1.transform, -60, 90, false);
			rm.page2button = ViewKit.Button("Statistiche", p1.transform, 0, -330, 250, 70, R.STATISTICHE_BUTTON);

			var p2 = rm.pagina2 = ViewKit.Node("Pagina2", t, 1000, 0, 500);
			ViewKit.Testo("CombinazioniTrovate", p2.transform, 0, 380, R.COMBINAZIONI_TROVATE);
			rm.numeroCombinazioni = ViewKit.Text("NumeroCombinazioni", p2.transform, -60, 340);
			rm.migliorCombinazione = ViewKit.Text("MigliorCombinazione", p2.transform, 60, 340);
			ViewKit.Testo("ComboMassima", p2.transform, 0, 270, R.COMBO_MASSIMA);
			rm.slice1 = ViewKit.Sliced("Barra1", p2.transform, 0, 220, 0, 90);
			rm.combinazioniCorretteDiFila = ViewKit.Text("ComboOttenuta", p2.transform, -60, 220);
			rm.numeriTrovati = ViewKit.Text("ComboTotale", p2.transform, 60, 220);
			ViewKit.Testo("CombinazionePiuLunga", p2.transform, 0, 130, R.COMBINAZIONE_PIU_LUNGA);
			rm.slice2 = ViewKit.Sliced("Barra2", p2.transform, 0, 80, 0, 90);
			rm.combinazionePiuLunga = ViewKit.Text("CatenaPiuLunga", p2.transform, -60, 80);
			rm.maxLunghezza = ViewKit.Text("CatenaMassima", p2.transform, 60, 80, "12");
			rm.air = Aiuti(p2.transform, -100);
			rm.apriPaginaSopra = ViewKit.Button("InfoAiuti", p2.transform, 0, -300, 250, 70, R.HEADER_INFO_AIUTI);

			rm.paginaSopra = ViewKit.Node("PaginaSopra", t, 0, 1100, 100);
			ViewKit.Testo("InfoAiutiTesto", rm.paginaSopra.transform, 0, 100, R.LABEL_INFO_AIUTI);
			rm.backDaPaginaSopra = ViewKit.Button("ChiudiInfoAiuti", rm.paginaSopra.transform, 0, -300, 250, 70, R.BOTTONE_CONTINUA);

			rm.fuochiArtificiali = ViewKit.Node("FuochiArtificiali", t);
			rm.fuochiArtificiali.SetActive(false);
			return root;
		}

		/// <summary>The five helps in AiutiInRiassunto's slot order; slots 2 and 3 carry their counters as first text.</summary>
		internal static AiutiInRiassunto Aiuti(Transform parent, float y)
		{
			var air = ViewKit.Add<AiutiInRiassunto>("AiutiInRiassunto", parent, 0, y);
			ViewKit.Testo("AiutiTitolo", air.transform, 0, 60, R.AIUTI_NEXT_ROUND);
			air.aiuto = new tk2dSprite[5];
			for (int i = 0; i < 5; i++)
			{
				air.aiuto[i] = ViewKit.Add<tk2dSprite>("Aiuto" + i, air.transform, -280 + 140 * i, 0);
				if (i == 2 || i == 3)
					ViewKit.Text("Contatore", air.aiuto[i].transform, 0, -30);
				if (i != 3)
					ViewKit.Testo("Nome", air.aiuto[i].transform, 0, -60, R.AIUTO_0_NOME + i);
			}
			return air;
		}

		/// <summary>
		/// The preview of a saved set, on its own region with its own camera (it switches that
		/// camera's finger manager off while its info page slides). bbs: 0 continue, 1 close.
		/// </summary>
		static GameObject Anteprima()
		{
			var root = ViewKit.Node("AnteprimaAllenamento", null, 7000, 0);
			var ap = root.AddComponent<AnteprimaAllenamento>();
			var t = root.transform;
			ap.fme = ViewKit.InputCamera("CameraAnteprima", t, 0, 0, 10);
			ViewKit.Testo("Titolo", t, 0, 440, R.ALLENAMENTO_CAPS);
			ap.round = new tk2dTextMesh[3];
			ap.parziale = new tk2dSlicedSprite[3];
			for (int i = 0; i < 3; i++)
			{
				ViewKit.Testo("Round" + i, t, -240 + 240 * i, 330, R.RIASSUNTO_ROUND_1 + i);
				ap.parziale[i] = ViewKit.Sliced("Parziale" + i, t, -240 + 240 * i, 290, 200, 50);
				ap.round[i] = ViewKit.Text("PunteggioRound" + i, t, -240 + 240 * i, 290, "-");
			}
			ViewKit.Testo("TotaleEtichetta", t, -150, 220, R.TOTALE_CAPS);
			ap.totale = ViewKit.Text("Totale", t, 100, 220, "0");
			ap.air = Aiuti(t, 0);
			ap.infoRiassunto = ViewKit.Button("InfoAiuti", t, 0, -200, 250, 70, R.HEADER_INFO_AIUTI);
			ap.bbs = new[] {
				ViewKit.Button("ContinuaAllenamento", t, 0, -330, 300, 70, R.BOTTONE_CONTINUA),
				ViewKit.Button("ChiudiAnteprima", t, -320, 460, 100, 70)
			};
			ap.bbs[1].GetComponent<TouchableBehavior>().isEscapeKey = true;
			ap.avantiDimmed = ViewKit.Add<tk2dSprite>("AvantiSpento", t, 0, -330, 1).gameObject;
			ap.avantiDimmed.transform.localScale = Vector3.zero;
			ap.paginaSopra = ViewKit.Node("PaginaSopra", t, 0, 1100, -10);
			ViewKit.Testo("InfoAiutiTesto", ap.paginaSopra.transform, 0, 100, R.LABEL_INFO_AIUTI);
			ap.chiudiInfoAiuti = ViewKit.Button("ChiudiInfoAiuti", ap.paginaSopra.transform, 0, -300, 250, 70, R.BOTTONE_CONTINUA);
			return root;
		}
	}
}
