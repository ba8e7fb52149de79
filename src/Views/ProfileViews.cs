using UnityEngine;
using R = GoogleFu.Testi.rowIds;

namespace Views
{
	/// <summary>
	/// Another player's profile (Prefab/Profilo: StandaloneProfileManager + PageUnoAltriLink), opened
	/// over the friends lists and the summaries while their input is off, so it looks at its own
	/// region through its own camera; its content (root) slides in from above. The page itself
	/// (Pagina) is also the statistics section's page of an opponent.
	/// </summary>
	public static class ProfileViews
	{
		public static readonly Vector3 Regione = new Vector3(30000, 0, 0);

		public static void Register()
		{
			Resources.Register("Prefab/Profilo", Profilo);
			// A row of statistics: a title and its value (StatisticRowCell), 70 high so that the eight
			// rows and the match history fit under the graph.
			Resources.Register("Prefab/RigaStatistica", () =>
			{
				var c = ViewKit.Add<StatisticRowCell>("RigaStatistica", null);
				c.cellHeight = 70;
				c.title = ViewKit.Text("Titolo", c.transform, -340, 0);
				c.statisticValue = ViewKit.Text("Valore", c.transform, 300, 0);
				return c.gameObject;
			});
		}

		static GameObject Profilo()
		{
			var go = ViewKit.Node("Profilo", null, Regione.x, Regione.y);
			var cam = ViewKit.InputCamera("CameraProfilo", go.transform, 0, 0, 30);
			cam.transform.localPosition = new Vector3(0, 0, -500);
			var spm = go.AddComponent<StandaloneProfileManager>();
			spm.root = ViewKit.Node("Contenuto", go.transform).transform;
			spm.maschere = new GameObject[0];
			var p = Pagina(go, spm.root, Regione);
			// The graph is built where its box says in world units when the answer comes, often while
			// the content is still sliding: it stays out of the slide.
			p.graph.transform.parent = go.transform;
			p.zForward = 200;
			spm.paginaUno = p.pagesRoots[0].gameObject;
			spm.closeButton = p.closeSectionButton = ViewKit.Button("ChiudiProfilo", spm.root, -320, 470, 100, 70);
			spm.closeButton.GetComponent<TouchableBehavior>().isEscapeKey = true;
			spm.backButton = p.backToStatisticButton = ViewKit.Button("IndietroProfilo", spm.root, -320, 470, 100, 70);
			spm.backButton.GetComponent<TouchableBehavior>().isEscapeKey = true;
			spm.backButton.transform.localScale = Vector3.zero;
			return go;
		}

		/// <summary>
		/// PageUnoAltriLink on holder, its objects under parent (world origin at origine): the name,
		/// avatar, challenge, block and friendship buttons; page 0 (graph, statistics, match history)
		/// and page 1, 768 to the right (wins and losses per opponent).
		/// </summary>
		internal static PageUnoAltriLink Pagina(GameObject holder, Transform parent, Vector3 origine)
		{
			var p = holder.AddComponent<PageUnoAltriLink>();
			p.username = ViewKit.Text("Nome", parent, 0, 400);
			p.plane = Avatar(parent, 300, 400);
			p.sfidaButton = Bottone("Sfida", parent, -250, R.GIOCA_CAPS);
			p.bloccaButton = Bottone("Blocca", parent, 0, R.BLOCCA_UTENTE_CAPS);
			p.amiciButton = Bottone("Amicizia", parent, 250, R.AGGIUNGI_AGLI_AMICI_CAPS);
			p.loading = ViewKit.Testo("Caricamento", parent, 0, 0, R.LOADING_LABEL).gameObject;
			p.cell = ViewKit.Prefab("Prefab/RigaStatistica").GetComponent<StatisticRowCell>();
			p.pagesRoots = new[] { ViewKit.Node("PaginaStatistiche", parent).transform, ViewKit.Node("PaginaPartite", parent, 768).transform };
			p.graph = Grafico(p.pagesRoots[0], origine);
			p.scroll = Righe(p.pagesRoots[0]);
			p.matchHistory = DettaglioPartite(p.scroll);
			p.otherPageScroll = Partite(p.pagesRoots[1]);
			return p;
		}

		static ButtonBehaviour Bottone(string name, Transform parent, float x, R label)
		{
			var b = ViewKit.Button(name, parent, x, 330, 220, 60);
			b.gameObject.AddComponent<tk2dSlicedSprite>().dimensions = new Vector2(220, 60);
			// A plain label: the page writes BLOCCA/SBLOCCA into it.
			ViewKit.Text(name + "Testo", b.transform, 0, 0, label.ToString().t());
			return b;
		}

		internal static CreatePlaneMeshClass Avatar(Transform parent, float x, float y)
		{
			var go = ViewKit.Node("Avatar", parent, x, y);
			go.AddComponent<Renderer>();
			return go.AddComponent<CreatePlaneMeshClass>();
		}

		/// <summary>The rating graph between y 180 and 280, each point labelled with its rating.
		/// Its box is in world units (DiagramLinearBehaviour), hence the origin.</summary>
		internal static DiagramLinearBehaviour Grafico(Transform page, Vector3 origine)
		{
			var g = ViewKit.Add<DiagramLinearBehaviour>("Grafico", page, 0, 230);
			g.boxCenter = origine + new Vector3(0, 230, 0);
			g.boxSize = new Vector3(728, 100, 1);
			g.defaultPoint.enableTextLabel = true;
			g.defaultPoint.addValueYToText = true;
			g.defaultPoint.positionLabel = DiagramLinearBehaviour.PositionText.UP;
			return g;
		}

		/// <summary>The statistics list: a drag box from y 160 to -480; rows start at its top.</summary>
		internal static VerticalScrollBehaviour Righe(Transform page)
		{
			return Scorrimento("ListaStatistiche", page, -160, 640, 285);
		}

		/// <summary>A VerticalScrollBehaviour: its drag box (in the lists' group) and, at its centre, the root of the rows, in
		/// front of the box and behind the section's buttons.</summary>
		internal static VerticalScrollBehaviour Scorrimento(string name, Transform parent, float y, float h, int primaRiga)
		{
			var t = ViewKit.Touchable(name, parent, 0, y, 768, h);
			t.InputGroup = MenuPrincipaleManager.GruppoLista;
			t.transform.localPosition += Vector3.forward * 10;
			var d = t.gameObject.AddComponent<DragBoxBehaviour>();
			d.useLocalPosition = true;
			d.mayMoveOnX = false;
			d.SetDeceleration(false, false);
			// The scroll keeps the box in its place; no spring back after a drag.
			d.mayExitBounds = false;
			var v = t.gameObject.AddComponent<VerticalScrollBehaviour>();
			v.inputCatcher = d;
			v.upperLimit = primaRiga;
			v.scrollContentRoot = ViewKit.Node("Righe" + name, t.transform, 0, 0, -5).transform;
			return v;
		}

		/// <summary>The match history button, the last row of the statistics list.</summary>
		internal static ButtonBehaviour DettaglioPartite(VerticalScrollBehaviour scroll)
		{
			var b = ViewKit.Button("DettaglioPartite", scroll.transform.parent, 0, 0, 500, 70, R.GAMES_STATS);
			b.gameObject.AddComponent<OneColumnScrollRowCell>();
			return b;
		}

		/// <summary>Page 1: the heading and the rows of wins and losses.</summary>
		internal static OneColumnScrollBehaviour Partite(Transform page)
		{
			ViewKit.Testo("Intestazione", page, 0, 330, R.HEADER_DETTAGLIO_PARTITE);
			ViewKit.Testo("IntestazioneTabella", page, 300, 280, R.HEADER_TABELLA_DETTAGLIO_PARTITE);
			var s = ViewKit.Add<OneColumnScrollBehaviour>("ListaPartite", page, 0, 250);
			s.gameObject.AddComponent<BoxCollider>().size = new Vector3(768, 720, 1);
			return s;
		}
	}
}
