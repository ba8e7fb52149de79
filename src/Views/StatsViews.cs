using UnityEngine;
using R = GoogleFu.Testi.rowIds;

namespace Views
{
	/// <summary>
	/// The statistics section (StatisticsSectionFSM), which replaces the menu on screen and takes
	/// input through the main camera as the menu does; the achievements section
	/// (AchievementSectionFSM) and its unlocked popup (PaginaAchiConSfondo), which keep taking taps
	/// while GlobalManager.fmp is off, so they look at their own region through their own camera;
	/// the statistics purchase popup (PopupStatistiche), opened over the menu with its own camera too.
	/// Rows built by the code get numbered names in the order they are made (Avversario0,
	/// Achievement0...), the order of their lists.
	/// </summary>
	public static class StatsViews
	{
		public static readonly Vector3 RegioneAchievements = new Vector3(20000, 0, 0), RegionePopup = new Vector3(40000, 0, 0);
		static int righe;

		public static void Register()
		{
			Resources.Register("Prefab/Statistiche", Statistiche);
			Resources.Register("Prefab/Achievements", Achievements);
			Resources.Register("Prefab/PopupStatistiche", PopupStatistiche);

			// The statistics of an opponent, slid in over the opponents' list.
			Resources.Register("Prefab/PaginaAvversario", () =>
			{
				var go = ViewKit.Node("PaginaAvversario", null);
				ProfileViews.Pagina(go, go.transform, Vector3.zero);
				return go;
			});
			// The opponents' list: rows from the top of a 700 high drag box.
			Resources.Register("Prefab/ScrollAvversari", () =>
			{
				var t = ViewKit.Touchable("ListaAvversari", null, 0, 0, 768, 700);
				t.InputGroup = MenuPrincipaleManager.GruppoLista;
				var d = t.gameObject.AddComponent<DragBoxBehaviour>();
				d.useLocalPosition = true;
				d.mayMoveOnX = false;
				d.SetDeceleration(false, false);
				d.mayExitBounds = false;
				var v = t.gameObject.AddComponent<VerticalScrollBehaviour>();
				v.inputCatcher = d;
				v.upperLimit = 305;
				v.scrollContentRoot = ViewKit.Node("Righe", t.transform, 0, 0, -5).transform;
				return t.gameObject;
			});
			// An opponent: the name (the first text of the row, which the list reads back), the avatar, the row button.
			Resources.Register("Prefab/RigaAvversario", () =>
			{
				var c = ViewKit.Add<OneColumnScrollRowCell>("RigaAvversario", null);
				ViewKit.Text("Nome", c.transform, -200, 0);
				ProfileViews.Avatar(c.transform, -320, 0);
				var b = ViewKit.Touchable("Avversario" + righe++, c.transform, 0, 0, 760, 86).gameObject.AddComponent<ButtonBehaviour>();
				b.distanceThresholdActive = true;
				b.distanceThreshold = 20;
				return c.gameObject;
			});
			// An achievement: name, description, its image with the progress slice, the button of the row.
			Resources.Register("Prefab/RigaAchievement", () =>
			{
				var a = ViewKit.Add<AchievementRowCell>("RigaAchievement", null);
				a.graphic = a.gameObject.AddComponent<GenericRowCellGraphic>();
				a.graphic.rowTitle = ViewKit.Text("Nome", a.transform, -200, 20);
				a.graphic.rowDescription = ViewKit.Text("Descrizione", a.transform, -200, -20);
				a.achievementImage = ViewKit.Add<tk2dSprite>("Immagine", a.transform, -320, 0);
				a.progressionSlice = ViewKit.Node("Progresso", a.achievementImage.transform);
				a.progressionSlice.AddComponent<Renderer>();
				a.progressionSlice.AddComponent<tk2dSprite>();
				a.unlockBadgeRef = ViewKit.Prefab("Prefab/BadgeAchievement");
				a.openButton = ViewKit.Touchable("Achievement" + righe++, a.transform, 0, 0, 760, 86).gameObject.AddComponent<ButtonBehaviour>();
				a.openButton.transform.localPosition = new Vector3(0, 0, -1);
				a.openButton.distanceThresholdActive = true;
				a.openButton.distanceThreshold = 20;
				return a.gameObject;
			});
			Resources.Register("Prefab/BadgeAchievement", () => ViewKit.Add<tk2dSprite>("Badge", null).gameObject);
			Resources.Register("Prefab/PaginaAchiConSfondo", PaginaAchi);
		}

		/// <summary>
		/// My statistics (Mie: page 0, the graph and the rows; page 1, 768 to the right, wins and
		/// losses) and the opponents' (Sfidanti, shown by its tab once loaded), with the tabs between
		/// them. The error path of the section looks for a FingerManagerEvolution on the root.
		/// </summary>
		static GameObject Statistiche()
		{
			var root = ViewKit.Node("Statistiche", null);
			var s = root.AddComponent<StatisticsSectionFSM>();
			var off = root.AddComponent<Camera>();
			off.enabled = false;
			var fme = root.AddComponent<FingerManagerEvolution>();
			fme.cam = off;
			fme.enabled = false;
			// The header's buttons are in front of the lists' rows, which scroll under them.
			s.backButton = ViewKit.Button("ChiudiStatistiche", root.transform, -320, 470, 100, 70);
			s.backButton.GetComponent<TouchableBehavior>().isEscapeKey = true;
			s.backButton.transform.localPosition += Vector3.back * 10;
			s.backToMainPageButton = ViewKit.Button("IndietroStatistiche", root.transform, -320, 470, 100, 70);
			s.backToMainPageButton.GetComponent<TouchableBehavior>().isEscapeKey = true;
			s.backToMainPageButton.transform.localPosition += Vector3.back * 10;
			s.backToMainPageButton.transform.localScale = Vector3.zero;
			ViewKit.Testo("Titolo", root.transform, 0, 470, R.STATISTICHE_CAPS);

			var mie = ViewKit.Node("Mie", root.transform);
			var sfidanti = ViewKit.Node("Sfidanti", root.transform);
			Scheda("MieStatistiche", root.transform, -190, R.MIE_STAT_BUTTON, mie, sfidanti);
			Scheda("StatisticheSfidanti", root.transform, 190, R.ALTRE_STAT_BUTTON, sfidanti, mie);

			s.loading = ViewKit.Add<GiraGira>("Caricamento", mie.transform);
			ViewKit.Testo("CaricamentoTesto", s.loading.transform, 0, 0, R.LOADING_LABEL);
			s.pagesRoots = new[] { ViewKit.Node("PaginaStatistiche", mie.transform).transform, ViewKit.Node("PaginaPartite", mie.transform, 768).transform };
			s.graphBackground = ViewKit.Add<tk2dSprite>("SfondoGrafico", s.pagesRoots[0], 0, 230, 5);
			s.graph = ProfileViews.Grafico(s.pagesRoots[0], Vector3.zero);
			s.cell = ViewKit.Prefab("Prefab/RigaStatistica").GetComponent<StatisticRowCell>();
			s.scroll = ProfileViews.Righe(s.pagesRoots[0]);
			s.matchHistory = ProfileViews.DettaglioPartite(s.scroll);
			s.otherPageScroll = ProfileViews.Partite(s.pagesRoots[1]);

			s.mainRoot = sfidanti;
			var altri = sfidanti.AddComponent<StatisticAltriUtentiList>();
			altri.page0root = ViewKit.Node("ListaAvversari", sfidanti.transform);
			altri.page1rootPrefab = ViewKit.Prefab("Prefab/PaginaAvversario");
			altri.scrollPrefab = ViewKit.Prefab("Prefab/ScrollAvversari");
			altri.rowPrefab = ViewKit.Prefab("Prefab/RigaAvversario");
			righe = 0;
			sfidanti.SetActive(false);
			return root;
		}

		/// <summary>A tab: shows its page and hides the other (CambiaPaginaStatistiche, behind the purchase check).</summary>
		static void Scheda(string name, Transform parent, float x, R label, GameObject mostra, GameObject nascondi)
		{
			var c = ViewKit.Button(name, parent, x, 410, 300, 40, label).gameObject.AddComponent<CambiaPaginaStatistiche>();
			c.transform.localPosition += Vector3.back * 10;
			c.daMostrare = mostra;
			c.daNascondere = nascondi;
		}

		static GameObject Achievements()
		{
			var root = ViewKit.Node("Achievements", null, RegioneAchievements.x, RegioneAchievements.y);
			ViewKit.InputCamera("CameraAchievements", root.transform, 0, 0, 10).transform.localPosition = new Vector3(0, 0, -500);
			var a = root.AddComponent<AchievementSectionFSM>();
			a.backButton = ViewKit.Button("ChiudiAchievements", root.transform, -320, 470, 100, 70);
			a.backButton.GetComponent<TouchableBehavior>().isEscapeKey = true;
			// In front of the rows, which scroll under it.
			a.backButton.transform.localPosition += Vector3.back * 10;
			ViewKit.Text("Titolo", root.transform, 0, 470, "Achievements");
			a.scroll = ProfileViews.Scorrimento("ListaAchievements", root.transform, -40, 860, 430);
			a.cell = ViewKit.Prefab("Prefab/RigaAchievement").GetComponent<AchievementRowCell>();
			righe = 0;
			return root;
		}

		/// <summary>
		/// An unlocked achievement, in front of the achievements section's region: the whole screen
		/// is its button (tap to continue), the Facebook share in front of it.
		/// </summary>
		static GameObject PaginaAchi()
		{
			var root = ViewKit.Node("PaginaAchiConSfondo", null, RegioneAchievements.x, RegioneAchievements.y, -200);
			var p = root.AddComponent<PaginaAchiPopup>();
			p.button = ViewKit.Button("ChiudiAchievement", root.transform, 0, 0, 768, 1024);
			p.toccaPerContinuare = ViewKit.Testo("ToccaPerContinuare", root.transform, 0, -400, R.TOCCA_PER_CONTINUARE_CAPS).gameObject;
			p.toBounce = ViewKit.Node("Corpo", root.transform, 0, 0, -5);
			p.titoloAchi = ViewKit.Text("Titolo", p.toBounce.transform, 0, 200);
			p.descrizioneAchi = ViewKit.Text("Descrizione", p.toBounce.transform, 0, 100);
			p.creditiPiu = ViewKit.Testo("Premio", p.toBounce.transform, 0, 0, R.REWARD_ACHI);
			p.facebook = ViewKit.Button("FacebookAchievement", p.toBounce.transform, 0, -200, 300, 70, R.FACEBOOK_CAPS).gameObject.AddComponent<FacebookPostManager>();
			return root;
		}

		static GameObject PopupStatistiche()
		{
			var root = ViewKit.Node("PopupStatistiche", null, RegionePopup.x, RegionePopup.y);
			ViewKit.InputCamera("CameraPopupStatistiche", root.transform, 0, 0, 20).transform.localPosition = new Vector3(0, 0, -500);
			var p = root.AddComponent<PopupStatistiche>();
			var corpo = ViewKit.Sliced("Corpo", root.transform, 0, 0, 640, 600).transform;
			ViewKit.Testo("Testo", corpo, 0, 180, R.AVVISO_SBLOCCO_STATISTICHE);
			p.compra = ViewKit.Button("CompraStatistiche", corpo, 0, 40, 400, 70, R.POPUP_STATISTICHE_COMPRA);
			p.video = ViewKit.Button("GuardaVideo", corpo, 0, -60, 400, 70, R.POPUP_STATISTICHE_VIDEO);
			p.annulla = ViewKit.Button("Annulla", corpo, 0, -160, 400, 70, R.POPUP_STATISTICHE_ANNULLA);
			return root;
		}
	}
}
