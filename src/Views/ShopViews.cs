using System;
using UnityEngine;
using R = GoogleFu.Testi.rowIds;

namespace Views
{
	/// <summary>
	/// The shop (ShopSectionFSM, a settings page) and the avatar chooser (ChooseAvatarSectionFSM, an
	/// account-settings page), with the pages they push. Pages are laid out around the settings page
	/// slot they slide into (y from -470 to 400) and take input through the settings camera. Each
	/// shop tab is a page stack of its own, whose Start initialises the tab and into which the tab
	/// pushes its pages (the avatar packs, then one pack); the separators between the rows of the
	/// "spend" tab are that stack's. The item page and the chooser's pages go on the settings stack.
	/// </summary>
	public static class ShopViews
	{
		public const string Shop = "Prefab/Sezioni/Negozio", ChooseAvatar = "Prefab/Sezioni/ScegliAvatar";
		const string ItemPage = Shop + "/Oggetto", AvatarPacks = Shop + "/PacchettiAvatar", CoinRow = Shop + "/RigaMonete",
			UnlockPack = Shop + "/Pacchetto", Gallery = ChooseAvatar + "/Galleria", PackRow = ChooseAvatar + "/Riga",
			AvatarRow = ChooseAvatar + "/FilaAvatar", PreviewRow = Shop + "/FilaAvatar";

		/// <summary>The store's items other than coins and avatar packs (product ids com.welvotia.funb3rs.*).</summary>
		static readonly string[] Items = { "percorso3", "percorso6", "turbo3", "turbo6", "timeout", "freeze", "undo", "statistiche", "passandplay", "chat", "video" };

		public static void Register()
		{
			Resources.Register(Shop, Negozio);
			Resources.Register(ItemPage, Oggetto);
			Resources.Register(CoinRow, RigaMonete);
			Resources.Register(AvatarPacks, PacchettiAvatar);
			Resources.Register(UnlockPack, Pacchetto);
			Resources.Register(PreviewRow, () => Fila(false));
			Resources.Register(ChooseAvatar, ScegliAvatar);
			Resources.Register(PackRow, RigaPacchetto);
			Resources.Register(Gallery, Galleria);
			Resources.Register(AvatarRow, () => Fila(true));
			Resources.Register("Prefab/Refs/Shared/Text45Ref", () => ViewKit.Text("Text45Ref", null, 0, 0).gameObject);
		}

		/// <summary>Tagged for the "buy coins?" popups; the switch shows sections[1] (spend) first, sections[0] (get coins) when off.</summary>
		static GameObject Negozio()
		{
			var root = ViewKit.Node("Negozio", null);
			root.tag = "ShopSectionFSM";
			var s = root.AddComponent<ShopSectionFSM>();
			s.itemInfoPage = Page(ItemPage);
			ViewKit.Testo("Titolo", root.transform, 0, 400, R.SHOP_CAPS);
			var sw = ViewKit.Button("CambiaScheda", root.transform, 0, 330, 400, 60);
			sw.gameObject.AddComponent<tk2dSprite>();
			s.switchButton = sw.gameObject.AddComponent<SwitchButtonBehaviour>();
			ViewKit.Testo("Spendi", sw.transform, -100, 0, R.SHOP_TAB_USE);
			ViewKit.Testo("Ottieni", sw.transform, 100, 0, R.SHOP_TAB_BUY);
			s.sections = new[] { Scheda("SchedaOttieni", root.transform, Ottieni()), Scheda("SchedaSpendi", root.transform, Spendi()) };
			return root;
		}

		/// <summary>A tab: a page stack (past, present, future slots) with the tab's page as its root.</summary>
		static GameObject Scheda(string name, Transform shop, LazySection page)
		{
			var tab = ViewKit.Node(name, shop);
			var m = tab.AddComponent<StackPageNavigationManager>();
			m.pagePostions = new[] { ViewKit.Node("Passato", tab.transform, -768).transform, ViewKit.Node("Presente", tab.transform).transform, ViewKit.Node("Futuro", tab.transform, 768).transform };
			page.transform.parent = m.pagePostions[1];
			m.rootPage = page;
			m.separators = page.GetComponentsInChildren<tk2dSlicedSprite>();
			// The stack's back buttons, shown and hidden by its slides. Back to the tab's first page sits in
			// front of the settings' back button (which leaves the shop) while a page of the tab is on top.
			m.back = ViewKit.Node("IndietroScheda", tab.transform, 0, 2000);
			m.back.AddComponent<BoxCollider>();
			var indietro = ViewKit.Button("Indietro", tab.transform, -320, 470, 100, 70);
			indietro.transform.localPosition += Vector3.back * 10;
			indietro.transform.localScale = Vector3.zero;
			indietro.collider.enabled = false;
			indietro.GetComponent<TouchableBehavior>().isEscapeKey = true;
			indietro.ClickButtonEvent += (b, t) => m.PopPage();
			m.backToMainPageButton = indietro.gameObject;
			return tab;
		}

		/// <summary>Get coins: the video, the coin packages (rows named by their index), the other store items, restore purchases.</summary>
		static LazySection Ottieni()
		{
			var o = ViewKit.Node("Ottieni", null).AddComponent<ShopObtainSectionRoot>();
			o.watchVideoButton = ViewKit.Button("GuardaVideo", o.transform, 0, 250, 500, 70, R.SHOP_FREE_VIDEO);
			o.cash = ViewKit.Add<tk2dSprite>("Monete", o.transform, 300, 250).gameObject;
			o.cellRef = ViewKit.Prefab(CoinRow).GetComponent<OneColumnScrollRowCell>();

			// The rows hang from the top of a 420-high window, in front of the box that drags them.
			var t = ViewKit.Touchable("ListaMonete", o.transform, 0, 10, 768, 420);
			t.InputGroup = MenuPrincipaleManager.GruppoLista;
			t.transform.localPosition += Vector3.forward * 10;
			var d = t.gameObject.AddComponent<DragBoxBehaviour>();
			d.useLocalPosition = true;
			d.mayMoveOnX = false;
			d.SetDeceleration(false, false);
			d.mayExitBounds = false;
			o.scroll = t.gameObject.AddComponent<VerticalScrollBehaviour>();
			o.scroll.inputCatcher = d;
			o.scroll.scrollContentRoot = ViewKit.Node("Contenuto", t.transform, 0, 0, -5).transform;
			o.scroll.upperLimit = 210;
			o.scroll.loading = ViewKit.Add<GiraGira>("Caricamento", t.transform);

			for (int i = 0; i < Items.Length; i++)
			{
				var p = ViewKit.Add<BottoneCompraPacchetto>("Oggetto_" + Items[i], o.transform, -288 + 192 * (i % 4), -230 - 70 * (i / 4));
				p.package = "com.welvotia.funb3rs." + Items[i];
				p.spriteId = Items[i];
				p.checkIfAlreadyHave = Items[i] == "statistiche" ? BoughtSectionsManager.STATISTIC_KEY : Items[i] == "passandplay" ? BoughtSectionsManager.PASS_AND_PLAY_KEY : null;
				p.compra = ViewKit.Button("Compra_" + Items[i], p.transform, -25, 0, 130, 50);
				ViewKit.Text("Prezzo", p.compra.transform, 0, 0);
				p.info = ViewKit.Button("Info_" + Items[i], p.transform, 70, 0, 50, 50);
			}
			ViewKit.Button("RipristinaAcquisti", o.transform, 0, -440, 400, 50, R.POPUP_STATISTICHE_RISCATTA).gameObject.AddComponent<RipristinoAcquisti>();
			return o;
		}

		/// <summary>A coin package: the price (its label's own text is dropped by the tab) and the coins.</summary>
		static GameObject RigaMonete()
		{
			var b = ViewKit.Button("RigaMonete", null, 0, 0, 700, 56);
			b.distanceThresholdActive = true;
			b.distanceThreshold = 20;
			b.gameObject.AddComponent<OneColumnScrollRowCell>().cellHeight = 60;
			var g = b.gameObject.AddComponent<GenericRowCellGraphic>();
			g.rowTitle = ViewKit.Testo("Prezzo", b.transform, 200, 0, R.SETTINGS_SHOP);
			g.rowDescription = ViewKit.Text("Monete", b.transform, -200, 0);
			return b.gameObject;
		}

		/// <summary>Spend coins: avatar packs, then Statistics and Pass-and-play in their groups, with the separators below each slot.</summary>
		static LazySection Spendi()
		{
			var u = ViewKit.Node("Spendi", null).AddComponent<ShopUseSectionRoot>();
			u.separatorsVisibility = new[] { 1, 1, 1, 1, 0, 0, 0, 0 };
			for (int i = 0; i < 4; i++)
				ViewKit.Sliced("Separatore" + i, u.transform, 0, 270 - 100 * i, 700, 2);
			u.statisticsButtonGroup = ViewKit.Node("GruppoStatistiche", u.transform, 0, 120);
			u.passAndPlayButtonGroup = ViewKit.Node("GruppoPassAndPlay", u.transform, 0, 20);
			u.shopButtons = new[]
			{
				ViewKit.Button("SbloccaAvatar", u.transform, 0, 220, 700, 86, R.SHOP_AVATAR),
				ViewKit.Button("SbloccaStatistiche", u.statisticsButtonGroup.transform, 0, 0, 700, 86, R.SHOP_STATISTICHE),
				ViewKit.Button("SbloccaPassAndPlay", u.passAndPlayButtonGroup.transform, 0, 0, 700, 86, R.SHOP_PASSANDPLAY),
			};
			ViewKit.Text("Prezzo", u.statisticsButtonGroup.transform, 250, 0, BoughtSectionsManager.COSTO_STATISTICHE.ToString());
			ViewKit.Text("Prezzo", u.passAndPlayButtonGroup.transform, 250, 0, BoughtSectionsManager.COSTO_PASS_AND_PLAY.ToString());
			u.contents = new[] { Page(AvatarPacks) };
			return u;
		}

		/// <summary>The avatar packs, parallel to BoughtSectionsManager's lists (rows named by their index).</summary>
		static GameObject PacchettiAvatar()
		{
			var p = ViewKit.Node("PacchettiAvatar", null).AddComponent<ShopUnlockAvatarSection>();
			p.packagesNames = (string[])BoughtSectionsManager.availableAvatarPackList.Clone();
			p.packagesButtons = new ButtonBehaviour[p.packagesNames.Length];
			for (int i = 0; i < p.packagesButtons.Length; i++)
			{
				var b = p.packagesButtons[i] = ViewKit.Button("Pacchetto" + i, p.transform, 0, 220 - 100 * i, 700, 86);
				var g = b.gameObject.AddComponent<GenericRowCellGraphic>();
				g.leftImage = ViewKit.Add<tk2dSprite>("Icona", b.transform, -300, 0);
				g.rightImage = ViewKit.Add<tk2dSprite>("Lucchetto", b.transform, 320, 0);
				g.accessoryText = ViewKit.Text("Prezzo", b.transform, 220, 0);
				ViewKit.Testo("Nome", b.transform, -100, 0, (R)Enum.Parse(typeof(R), p.packagesNames[i]));
			}
			p.packageBuyScreenRef = Page(UnlockPack);
			return p.gameObject;
		}

		/// <summary>One avatar pack: its avatars and the unlock button (price, then "unlocked").</summary>
		static GameObject Pacchetto()
		{
			var u = ViewKit.Node("SchermataPacchetto", null).AddComponent<UnlockAvatarPackageScreen>();
			u.title = ViewKit.Node("Titolo", u.transform, 0, 250);
			u.packageTitle = ViewKit.Text("NomePacchetto", u.title.transform, 0, 0);
			u.cellRef = ViewKit.Prefab(PreviewRow).GetComponent<SpriteOrderedSet>();
			u.scroll = Elenco("Avatar", u.transform, 180, 420);
			u.unlockButton = ViewKit.Button("SbloccaPacchetto", u.transform, 0, -330, 500, 80);
			var g = u.unlockButton.gameObject.AddComponent<GenericRowCellGraphic>();
			g.rowTitle = ViewKit.Testo("Sblocca", u.unlockButton.transform, -80, 0, R.SBLOCCA_PACCHETTO);
			g.rowDescription = ViewKit.Text("Prezzo", u.unlockButton.transform, 150, 0);
			g.rightImage = ViewKit.Add<tk2dSprite>("Carrello", u.unlockButton.transform, 220, 0);
			return u.gameObject;
		}

		/// <summary>A row of five avatars; the chooser's can be tapped (each is named after its avatar when shown).</summary>
		static GameObject Fila(bool buttons)
		{
			var root = ViewKit.Node("FilaAvatar", null);
			root.AddComponent<OneColumnScrollRowCell>().cellHeight = 130;
			var set = root.AddComponent<SpriteOrderedSet>();
			set.set = new tk2dSprite[5];
			for (int j = 0; j < set.set.Length; j++)
				set.set[j] = buttons ? ViewKit.Button("Avatar" + j, root.transform, -260 + 130 * j, 0, 120, 120).gameObject.AddComponent<tk2dSprite>()
					: ViewKit.Add<tk2dSprite>("Avatar" + j, root.transform, -260 + 130 * j, 0);
			return root;
		}

		/// <summary>A list that lays its cells down from its top (OneColumnScrollBehaviour reads its box).</summary>
		static OneColumnScrollBehaviour Elenco(string name, Transform parent, float y, float height)
		{
			var go = ViewKit.Node(name, parent, 0, y);
			go.AddComponent<BoxCollider>().size = new Vector3(768, height, 1);
			return go.AddComponent<OneColumnScrollBehaviour>();
		}

		/// <summary>The info page of a store item: name, picture, two texts and the buy button.</summary>
		static GameObject Oggetto()
		{
			var p = ViewKit.Node("PaginaOggetto", null).AddComponent<ItemPageFSM>();
			p.titolo = ViewKit.Text("NomeOggetto", p.transform, 0, 380);
			p.sprite = ViewKit.Add<tk2dSprite>("Immagine", p.transform, 0, 280);
			p.sopra = ViewKit.Text("Descrizione", p.transform, 0, 150);
			p.sotto = ViewKit.Text("Dettagli", p.transform, 0, 0);
			p.bb = ViewKit.Button("CompraOggetto", p.transform, 0, -300, 400, 80, R.POPUP_STATISTICHE_COMPRA);
			return p.gameObject;
		}

		/// <summary>The chooser: my avatar (and the one picked, in front of it), then the packs (rows named by their index).</summary>
		static GameObject ScegliAvatar()
		{
			var c = ViewKit.Node("ScegliAvatar", null).AddComponent<ChooseAvatarSectionFSM>();
			ViewKit.Testo("Titolo", c.transform, 0, 400, R.PROFILO_SCELTA_AVATAR_CAPS);
			c.thumbnail = ViewKit.Add<PlayerAvatarThumbnail>("Anteprima", c.transform, 0, 290);
			c.thumbnail.playerNextAvatar = ViewKit.Add<tk2dSprite>("NuovoAvatar", c.thumbnail.transform);
			c.thumbnail.playerNextAvatar.renderer.enabled = false;
			var mio = ViewKit.Node("MioAvatar", c.thumbnail.transform);
			mio.AddComponent<CreatePlaneMeshClass>();
			c.thumbnail.playerCurrentAvatar = mio.AddComponent<MioAvatar>();
			c.thumbnail.playerCurrentAvatar.r = mio.AddComponent<Renderer>();
			c.scroll = Elenco("Pacchetti", c.transform, 170, 400);
			c.scrollCellRef = ViewKit.Prefab(PackRow).GetComponent<OneColumnScrollRowCell>();
			c.selectionScreenRef = Page(Gallery);
			c.shopSectionRef = Page(UnlockPack);
			return c.gameObject;
		}

		static GameObject RigaPacchetto()
		{
			var b = ViewKit.Button("RigaPacchetto", null, 0, 0, 700, 86);
			b.gameObject.AddComponent<OneColumnScrollRowCell>().cellHeight = 100;
			var g = b.gameObject.AddComponent<GenericRowCellGraphic>();
			g.leftImage = ViewKit.Add<tk2dSprite>("Icona", b.transform, -300, 0);
			g.rowTitle = ViewKit.Text("Nome", b.transform, -100, 0);
			g.rowDescription = ViewKit.Text("Stato", b.transform, 200, 0);
			return b.gameObject;
		}

		/// <summary>The avatars of an owned pack; the highlight moves onto the one tapped.</summary>
		static GameObject Galleria()
		{
			var s = ViewKit.Node("Galleria", null).AddComponent<ChooseAvatarScreen>();
			s.packageTitle = ViewKit.Text("NomePacchetto", s.transform, 0, 380);
			s.cellRef = ViewKit.Prefab(AvatarRow).GetComponent<SpriteOrderedSet>();
			s.scroll = Elenco("Avatar", s.transform, 280, 420);
			s.selectionSprite = ViewKit.Add<tk2dSprite>("Selezione", s.transform, 0, -400);
			return s.gameObject;
		}

		static LazySection Page(string path)
		{
			return ViewKit.Prefab(path).GetComponent<LazySection>();
		}
	}
}
