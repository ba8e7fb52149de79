using System.Collections.Generic;
using UnityEngine;
using R = GoogleFu.Testi.rowIds;

namespace Views
{
	/// <summary>
	/// Pass-and-play: the players' names (ImpostazioniPaP), the match (PaPManager), one player's turn
	/// (PaPMatchManager) and the scoreboard between rounds (PassAndPlayRiassuntoManager). The names and
	/// the scoreboard come while the menu's input is off, so each looks at its own region through its
	/// own camera; a turn takes the menu's place at the origin and the main camera's input, in
	/// PaPMatchManager's groups: the cover "Default3", the tiles "Default", the plancia under them
	/// "Default2", so one finger reaches both a tile and the plancia.
	/// </summary>
	public static class PaPViews
	{
		public const string Nomi = "Prefab/ImpostazioniPaP", Partita = "Prefab/PassAndPlay", Turno = "Prefab/PaPTurno", Riassunto = "Prefab/PaPRiassunto";
		static readonly Vector3 RegioneNomi = new Vector3(60000, 0, 0), RegioneRiassunto = new Vector3(62000, 0, 0);

		public static void Register()
		{
			Resources.Register(Nomi, Impostazioni);
			Resources.Register(Turno, Tavola);
			Resources.Register(Riassunto, Tabellone);
			Resources.Register(Partita, () =>
			{
				var m = ViewKit.Add<PaPManager>("PassAndPlay", null);
				m.partitaPrefab = ViewKit.Prefab(Turno);
				m.riassuntoRoundPrefab = ViewKit.Prefab(Riassunto);
				return m.gameObject;
			});
		}

		/// <summary>buttons: 0 and 1 the names' fields, 2 play, 3 back; testi: the two names.</summary>
		static GameObject Impostazioni()
		{
			var root = ViewKit.Node("ImpostazioniPaP", null, RegioneNomi.x, RegioneNomi.y);
			var t = root.transform;
			ViewKit.InputCamera("CameraImpostazioniPaP", t, 0, 0, 10);
			var tastiera = root.AddComponent<OpenKeyboard>();
			tastiera.colorInsert = Color.white;
			tastiera.colorEmpty = Color.gray;
			var ip = root.AddComponent<ImpostazioniPaP>();
			ViewKit.Testo("Titolo", t, 0, 400, R.NOME_DEI_GIOCATORI_CAPS);
			ip.buttons = new[] {
				ViewKit.Button("NomeGiocatore1", t, 0, 200, 500, 80),
				ViewKit.Button("NomeGiocatore2", t, 0, 60, 500, 80),
				ViewKit.Button("GiocaPaP", t, 0, -200, 300, 80, R.GIOCA),
				ViewKit.Button("IndietroPaP", t, -320, 470, 100, 70)
			};
			ip.buttons[3].GetComponent<TouchableBehavior>().isEscapeKey = true;
			ip.testi = new[] { ViewKit.Text("Giocatore1", ip.buttons[0].transform, 0, 0), ViewKit.Text("Giocatore2", ip.buttons[1].transform, 0, 0) };
			return root;
		}

		/// <summary>A turn: the training board's tiles, texts, ring, combo bar and ball, and the cover with the player's name.</summary>
		static GameObject Tavola()
		{
			var root = ViewKit.Node("PaPTurno", null);
			var pm = root.AddComponent<PaPMatchManager>();
			var t = root.transform;
			pm.sfondo = ViewKit.Add<tk2dSprite>("Sfondo", t, 0, 0, 20);
			ViewKit.Testo("PuntiEtichetta", t, -250, 410, R.PUNTI);
			pm.puntiText = ViewKit.Text("Punti", t, -250, 370, "0");
			ViewKit.Testo("TempoEtichetta", t, 250, 410, R.TEMPO);
			pm.tempoText = ViewKit.Text("Tempo", t, 250, 370, "2:00");
			pm.daTrovareText = ViewKit.Text("DaTrovare", t, 0, 330, "0");
			pm.gm = ViewKit.Add<GreenManager>("Anello", t, 0, 330, 1);
			pm.gm.depth1 = ViewKit.Node("Meta1", pm.gm.transform);
			pm.gm.depth2 = ViewKit.Node("Meta2", pm.gm.transform);
			pm.gm.sprite1 = pm.gm.depth1.AddComponent<tk2dClippedSprite>();
			pm.gm.sprite2 = pm.gm.depth2.AddComponent<tk2dClippedSprite>();
			pm.sommaParzialeText = ViewKit.Text("SommaParziale", t, 0, 250, "0");
			pm.bcm = ViewKit.Add<BarraComboManager>("BarraCombo", t, 0, 190);
			pm.bcm.comboText = ViewKit.Text("Combo", pm.bcm.transform, 0, 0);
			ViewKit.Add<PallaManager>("Palla", t, 300, 250).palla = ViewKit.Add<tk2dSprite>("PallaSprite", t, 300, 250);

			pm.plancia = ViewKit.Touchable("Plancia", t, 0, -100, 500, 500);
			pm.plancia.transform.localPosition += Vector3.forward * 10;
			pm.plancia.InputGroup = "Default2";
			pm.matrice = TrainingViews.Griglia("Casella", t, -100, 120, true);

			pm.velina = ViewKit.Button("Velina", t, 0, 0, 768, 1024);
			pm.velina.transform.localPosition += Vector3.back * 5;
			pm.velina.GetComponent<TouchableBehavior>().InputGroup = "Default3";
			pm.username = ViewKit.Text("Turno", pm.velina.transform, 0, 0);
			return root;
		}

		/// <summary>
		/// The scoreboard: the two players (avatars sliding in, names, crowns), a pink/blue bar per
		/// round and the total, the result; continue and abandon below, clear of the abandon popup's
		/// buttons on screen. Its camera stands back, as the avatars come 240 towards it.
		/// </summary>
		static GameObject Tabellone()
		{
			var root = ViewKit.Node("PaPRiassunto", null, RegioneRiassunto.x, RegioneRiassunto.y);
			var t = root.transform;
			ViewKit.InputCamera("CameraPaPRiassunto", t, 0, 0, 10).transform.localPosition = new Vector3(0, 0, -500);
			var r = root.AddComponent<PassAndPlayRiassuntoManager>();
			r.avatar1 = ViewKit.Node("Avatar1", t, -140, 700, -240);
			r.avatar2 = ViewKit.Node("Avatar2", t, 140, 700, -240);
			r.gioc1 = ViewKit.Text("Giocatore1", r.avatar1.transform, 0, -70);
			r.gioc2 = ViewKit.Text("Giocatore2", r.avatar2.transform, 0, -70);
			r.corona1 = ViewKit.Add<tk2dSprite>("Corona1", r.avatar1.transform, 0, 60).gameObject;
			r.corona2 = ViewKit.Add<tk2dSprite>("Corona2", r.avatar2.transform, 0, 60).gameObject;
			r.corona1.transform.localScale = r.corona2.transform.localScale = Vector3.zero;
			r.pr = new PaPRiassuntoRoundManager[3];
			for (int i = 0; i < 3; i++)
			{
				ViewKit.Testo("Round" + i, t, 0, 340 - 110 * i, R.RIASSUNTO_ROUND_1 + i);
				r.pr[i] = Barra("Barra" + i, t, 290 - 110 * i);
			}
			ViewKit.Testo("TotaleEtichetta", t, 0, 10, R.TOTALE_CAPS);
			r.prtotale = Barra("Totale", t, -40);
			r.testo = ViewKit.Text("Risultato", t, 0, -200);
			r.testo.transform.localScale = Vector3.zero;
			r.particellare = new[] { ViewKit.Node("Festa1", t), ViewKit.Node("Festa2", t) };
			r.particellare[0].SetActive(false);
			r.particellare[1].SetActive(false);
			r.ps = new ParticleSystem[0];
			r.abbandona = ViewKit.Button("Abbandona", t, -150, -430, 250, 70, R.BOTTONE_ABBANDONA);
			r.continua = ViewKit.Button("Continua", t, 150, -430, 250, 70, R.BOTTONE_CONTINUA);
			return root;
		}

		/// <summary>A round's bar: grey until played, then pink (player 1) and blue (player 2) with their points.</summary>
		internal static PaPRiassuntoRoundManager Barra(string name, Transform parent, float y)
		{
			var b = ViewKit.Add<PaPRiassuntoRoundManager>(name, parent, 0, y);
			b.grigio = ViewKit.Sliced("Grigio", b.transform, 0, 0, 700, 90);
			b.rosa = ViewKit.Sliced("Rosa", b.transform, -175, 0, 350, 90);
			b.blu = ViewKit.Sliced("Blu", b.transform, 175, 0, 350, 90);
			b.grigioTxt = ViewKit.Text("PuntiGrigio", b.transform, 0, 0);
			b.rosaTxt = ViewKit.Text("PuntiRosa", b.transform, -250, 0);
			b.bluTxt = ViewKit.Text("PuntiBlu", b.transform, 250, 0);
			return b;
		}
	}
}
