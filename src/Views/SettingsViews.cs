using UnityEngine;
using R = GoogleFu.Testi.rowIds;

namespace Views
{
	/// <summary>
	/// The settings (SettingsSectionFSM and its StackPageNavigationManager on one root, as
	/// ShopSectionFSM looks it up) on their own camera, tagged "CameraSettings", at their own region;
	/// their pages (account, credits, tutorials); and the menu's extras: the welcome banner, the
	/// tutorial overlay and the rating popup. A page is made at "Futuro" (768 to the right), slides to
	/// "Presente" and, when another covers it, to "Passato". The root back button leaves the
	/// settings, the page back button in the same place pops a page; one of the two is shown.
	/// </summary>
	public static class SettingsViews
	{
		public const string Impostazioni = "Prefab/Impostazioni", Account = "Prefab/Sezioni/Account",
			AccountCalneza = "Prefab/Sezioni/AccountCalneza", AccountFacebook = "Prefab/Sezioni/AccountFacebook",
			Credits = "Prefab/Sezioni/Credits", Tutorial = "Prefab/Sezioni/Tutorial", TutorialAiuti = "Prefab/Sezioni/TutorialAiuti";

		/// <summary>The tutorial's pages and the help tutorial's (title, text).</summary>
		static readonly R[] Passi = { R.TUTORIAL_GAMEPLAY, R.TUTORIAL_UI, R.TUTORIAL_BONUS, R.TUTORIAL_HELP, R.TUTORIAL_ENDROUND, R.TUTORIAL_FRIENDS };
		static readonly R[,] PassiAiuti = {
			{ R.AIUTO_3_NOME, R.TUTORIAL_HELP_PERCORSO }, { R.AIUTO_2_NOME, R.TUTORIAL_HELP_TURBO }, { R.AIUTO_4_NOME, R.TUTORIAL_HELP_TIMEOUT },
			{ R.AIUTO_1_NOME, R.TUTORIAL_HELP_FREEZE }, { R.AIUTO_0_NOME, R.TUTORIAL_HELP_UNDO } };

		/// <summary>The credits' titles in order and how many names each has (TITLE_0, TITLE_1...).</summary>
		static readonly R[] Titoli = { R.UN_IDEA_DI, R.COORDINATI_DA, R.GENERAL_MANAGER, R.PRODUCER, R.ACCOUNT_EXECUTIVE, R.EXECUTIVE_PRODUCER,
			R.LINE_MANAGER_GAME, R.ART_DIRECTOR, R.VISUAL_DESIGNER, R.LEAD_INTERACTION_DESIGNER, R.INTERACTION_DESIGNER, R.LEAD_SOFTWARE_PROGRAMMER,
			R.SOFWARE_PROGRAMMER, R.SERVER_PROGRAMMER, R.COPYWRITER, R.SOUND_DESIGNER, R.QA, R.MARKETING_COMMUNICATION, R.FINANCE_ADMINISTRATIVE,
			R.SPECIAL_THANKS, R.GUEST_STARS };
		static readonly int[] Nomi = { 3, 1, 1, 1, 1, 1, 1, 1, 1, 1, 2, 1, 2, 2, 1, 1, 3, 1, 1, 3, 4 };

		public static void Register()
		{
			Resources.Register(Impostazioni, Settings);
			Resources.Register(Account, () =>
			{
				var a = ViewKit.Add<AccountSettingsFSM>("Account", null);
				a.calnezaAccountSettingsRef = Sezione(AccountCalneza);
				a.facebookAccountSettingsRef = Sezione(AccountFacebook);
				return a.gameObject;
			});
			Resources.Register(AccountCalneza, Calneza);
			Resources.Register(AccountFacebook, Facebook);
			Resources.Register(Credits, Crediti);
			Resources.Register(Credits + "/Titolo", () => ViewKit.Text("Titolo", null, 0, 0).gameObject);
			Resources.Register(Credits + "/Nome", () => ViewKit.Text("Nome", null, 0, 0).gameObject);
			Resources.Register(Tutorial, () => Guida("Tutorial", Passi.Length, Tutorial));
			Resources.Register(TutorialAiuti, () => Guida("TutorialAiuti", PassiAiuti.GetLength(0), TutorialAiuti));
			for (int i = 0; i < Passi.Length; i++)
			{
				int n = i;
				Resources.Register(Tutorial + "/Passo" + n, () => Passo(Tutorial, n));
			}
			for (int i = 0; i < PassiAiuti.GetLength(0); i++)
			{
				int n = i;
				Resources.Register(TutorialAiuti + "/Passo" + n, () => Passo(TutorialAiuti, n));
			}
			Resources.Register("Prefab/TutorialStandalone", Overlay);
			Resources.Register("Prefab/Benvenuto", Banner);
			Resources.Register("Prefab/PopupVota", Vota);
		}

		static LazySection Sezione(string path)
		{
			return Resources.Load(path, typeof(LazySection)) as LazySection;
		}

		/// <summary>The settings' main page: its buttons by SettingsSectionFSM's indexes (1 is the audio switch).</summary>
		static GameObject Settings()
		{
			var root = ViewKit.Node("Impostazioni", null, -12000, 0);
			var s = root.AddComponent<SettingsSectionFSM>();
			var pm = s.pageManager = root.AddComponent<StackPageNavigationManager>();
			s.fme = pm.fme = ViewKit.InputCamera("CameraImpostazioni", root.transform, 0, 0, 5);
			s.fme.gameObject.tag = "CameraSettings";
			ViewKit.Testo("Titolo", root.transform, 0, 470, R.SETTINGS_CAPS);
			s.back = ViewKit.Button("Indietro", root.transform, -320, 470, 100, 70);
			s.back.GetComponent<TouchableBehavior>().isEscapeKey = true;
			pm.back = s.back.gameObject;
			var indietroPagina = ViewKit.Button("Indietro", root.transform, -320, 470, 100, 70);
			indietroPagina.GetComponent<TouchableBehavior>().isEscapeKey = true;
			indietroPagina.GetComponent<BoxCollider>().enabled = false;
			indietroPagina.transform.localScale = Vector3.zero;
			s.backToMainPageButton = pm.backToMainPageButton = indietroPagina.gameObject;
			s.separators = pm.separators = new tk2dBaseSprite[] { ViewKit.Add<tk2dSprite>("Separatore", root.transform, 0, 420) };
			pm.pagePostions = Posizioni(root.transform);

			var main = ViewKit.Add<SettingsMainPage>("PaginaPrincipale", pm.pagePostions[1]);
			pm.rootPage = main;
			var t = main.transform;
			var account = ViewKit.Button("Account", t, 0, 330, 500, 80);
			s.accountText = ViewKit.Text("AccountTesto", account.transform, 0, 0);
			var audio = ViewKit.Button("Audio", t, 0, 230, 500, 80, R.SETTINGS_AUDIO);
			audio.gameObject.AddComponent<tk2dSprite>();
			s.audioSwitch = audio.gameObject.AddComponent<SwitchButtonBehaviour>();
			s.buttons = new[] {
				account, audio,
				ViewKit.Button("Negozio", t, 0, 130, 500, 80, R.SETTINGS_SHOP),
				ViewKit.Button("Tutorial", t, 0, 30, 500, 80, R.SETTINGS_TUTORIAL),
				ViewKit.Button("Credits", t, 0, -70, 500, 80, R.SETTINGS_CREDITS),
				ViewKit.Button("Notifiche", t, 0, -170, 500, 80, R.NOTIFICHE_CAPS),
				ViewKit.Button("TutorialAiuti", t, 0, -270, 500, 80, R.SETTINGS_TUTORIAL_AIUTI)
			};
			// An offline player has no account: no shop, no friend requests.
			s.daNascondere = new[] { s.buttons[2].gameObject, s.buttons[5].gameObject };
			s.pagesContentsRefs = new[] { Sezione(Credits), Sezione(Account), Sezione("Prefab/Sezioni/Negozio"), Sezione(Tutorial),
				Sezione("Prefab/Sezioni/Notifiche"), Sezione(TutorialAiuti) };
			return root;
		}

		/// <summary>Where a stack's pages wait: past, present, future.</summary>
		static Transform[] Posizioni(Transform parent)
		{
			return new[] { ViewKit.Node("Passato", parent, -768).transform, ViewKit.Node("Presente", parent).transform, ViewKit.Node("Futuro", parent, 768).transform };
		}

		/// <summary>A password field: a button whose label the keyboard edits.</summary>
		static ButtonBehaviour Campo(string name, Transform page, float y, R placeholder)
		{
			var b = ViewKit.Button(name, page, 0, y, 500, 70);
			ViewKit.Testo(name + "Testo", b.transform, 0, 0, placeholder);
			return b;
		}

		/// <summary>The avatar preview: the chosen sprite (hidden until one is chosen) in front of my avatar.</summary>
		static PlayerAvatarThumbnail Miniatura(Transform page, float y)
		{
			var p = ViewKit.Add<PlayerAvatarThumbnail>("Miniatura", page, -280, y);
			p.playerNextAvatar = ViewKit.Add<tk2dSprite>("NuovoAvatar", p.transform);
			p.playerNextAvatar.renderer.enabled = false;
			var mio = ViewKit.Node("MioAvatar", p.transform);
			mio.AddComponent<CreatePlaneMeshClass>();
			p.playerCurrentAvatar = mio.AddComponent<MioAvatar>();
			p.playerCurrentAvatar.r = mio.AddComponent<Renderer>();
			return p;
		}

		/// <summary>The account page of a Calneza player; the save button shows only with changes to save.</summary>
		static GameObject Calneza()
		{
			var c = ViewKit.Add<CalnezaAccountSettingsFSM>("AccountCalneza", null);
			var t = c.transform;
			c.keyboard = c.gameObject.AddComponent<OpenKeyboard>();
			c.keyboard.colorInsert = Color.white;
			c.keyboard.colorEmpty = Color.gray;
			ViewKit.Testo("Titolo", t, 0, 400, R.SETTINGS_CALNEZA_CAPS);
			ViewKit.Testo("ModificaPassword", t, 0, 320, R.SETTINGS_ACCOUNT_CHANGE_PSW_LABEL);
			c.newPasswordTextField = Campo("NuovaPassword", t, 240, R.SETTINGS_ACCOUNT_CHANGE_PSW_HINT1);
			c.newPasswordRepeatTextField = Campo("RipetiPassword", t, 150, R.SETTINGS_ACCOUNT_CHANGE_PSW_HINT2);
			ViewKit.Testo("AvatarTitolo", t, 0, 50, R.SETTINGS_ACCOUNT_AVATAR_LABEL);
			c.avatarThumbnail = Miniatura(t, -40);
			c.chooseAvatarButton = ViewKit.Button("ScegliAvatar", t, 80, -40, 400, 80, R.SETTINGS_ACCOUNT_AVATAR_BUTTON);
			c.chooseAvatarSectionRef = Sezione("Prefab/Sezioni/ScegliAvatar");
			c.saveButton = ViewKit.Button("Salva", t, 0, -190, 300, 80, R.SETTINGS_ACCOUNT_SAVE);
			c.logoutButton = ViewKit.Button("Disconnetti", t, 0, -330, 300, 80, R.SETTINGS_ACCOUNT_LOGOUT);
			return c.gameObject;
		}

		/// <summary>The account page of a Facebook player: the Facebook picture or a pack avatar.</summary>
		static GameObject Facebook()
		{
			var f = ViewKit.Add<FacebookAccountSettingsFSM>("AccountFacebook", null);
			var t = f.transform;
			ViewKit.Testo("Titolo", t, 0, 400, R.SETTINGS_FB_CAPS);
			ViewKit.Testo("AvatarTitolo", t, 0, 320, R.SETTINGS_FB_ACCOUNT_AVATAR_LABEL);
			var usa = ViewKit.Button("UsaAvatarFacebook", t, 0, 240, 500, 80, R.SETTINGS_FB_ACCOUNT_AVATAR_BUTTON);
			usa.gameObject.AddComponent<tk2dSprite>();
			f.useFacebookAvatarSwitch = usa.gameObject.AddComponent<SwitchButtonBehaviour>();
			f.avatarThumbnail = Miniatura(t, 130);
			f.chooseAvatarButton = ViewKit.Button("ScegliAvatar", t, 80, 130, 400, 80, R.SETTINGS_ACCOUNT_AVATAR_BUTTON);
			f.chooseAvatarSectionRef = Sezione("Prefab/Sezioni/ScegliAvatar");
			f.facebookPrivacyDisclaimerButton = ViewKit.Button("PrivacyFacebook", t, 0, 10, 500, 80, R.SETTINGS_FB_ACCOUNT_FACEBOOK);
			f.saveButton = ViewKit.Button("Salva", t, 0, -190, 300, 80, R.SETTINGS_ACCOUNT_SAVE);
			f.logoutButton = ViewKit.Button("Disconnetti", t, 0, -330, 300, 80, R.SETTINGS_ACCOUNT_LOGOUT);
			return f.gameObject;
		}

		/// <summary>
		/// The credits: under the title, the scroll's window (the finger drags its collider) and the
		/// rows' root it moves; the first row (the exception) is already there.
		/// </summary>
		static GameObject Crediti()
		{
			var c = ViewKit.Add<CreditsSectionFSM>("Credits", null);
			ViewKit.Testo("Titolo", c.transform, 0, 400, R.SETTINGS_CREDITS);
			c.titoliCredits = Titoli;
			c.titoliLength = Nomi;
			c.titoloPrefab = ViewKit.Prefab(Credits + "/Titolo");
			c.nomePrefab = ViewKit.Prefab(Credits + "/Nome");
			var finestra = ViewKit.Touchable("ScorriCredits", c.transform, 0, -60, 768, 800);
			finestra.InputGroup = MenuPrincipaleManager.GruppoLista;
			var drag = finestra.gameObject.AddComponent<DragBoxBehaviour>();
			drag.useLocalPosition = true;
			drag.mayMoveOnX = false;
			drag.SetDeceleration(false, false);
			drag.mayExitBounds = false;
			c.scroll = finestra.gameObject.AddComponent<VerticalScrollBehaviour>();
			c.scroll.inputCatcher = drag;
			c.scroll.upperLimit = 400;
			c.scroll.autoScrollSpeed = 100;
			c.scroll.scrollContentRoot = ViewKit.Node("Righe", c.transform, 0, -60).transform;
			c.creditsExceptions = ViewKit.Text("PrimaRiga", c.scroll.scrollContentRoot, 0, 0).gameObject;
			return c.gameObject;
		}

		/// <summary>A tutorial of the settings: its pages, their swipe area, the page dots.</summary>
		static GameObject Guida(string name, int pagine, string path)
		{
			var g = ViewKit.Add<TutorialSectionFSM>(name, null);
			g.maxPageNumber = pagine;
			g.tutorialPageManager = Pagine(g.transform, path, out g.inputHandler, out g.pIndicator);
			return g.gameObject;
		}

		/// <summary>
		/// A tutorial's stack of TutorialSteps (the first built in place), with the two objects the
		/// stack scales and switches (no back of their own: the section's back leaves), the swipe area
		/// over the screen above the menu's bottom bar (behind the back button) and, behind it, its two
		/// edges (for a drag from one to the other), the dots.
		/// </summary>
		static StackPageNavigationManager Pagine(Transform parent, string path, out SwipeBehaviour swipe, out PageIndicator dots)
		{
			var pm = ViewKit.Add<StackPageNavigationManager>("Pagine", parent);
			pm.separators = new tk2dBaseSprite[0];
			pm.pagePostions = Posizioni(pm.transform);
			pm.back = ViewKit.Node("IndietroGuida", pm.transform);
			pm.backToMainPageButton = ViewKit.Node("IndietroPassi", pm.transform);
			pm.back.AddComponent<BoxCollider>();
			pm.backToMainPageButton.AddComponent<BoxCollider>();
			var primo = Passo(path, 0);
			primo.transform.parent = pm.pagePostions[1];
			primo.transform.localPosition = Vector3.zero;
			pm.rootPage = primo.GetComponent<TutorialStep>();

			var area = ViewKit.Touchable("PagineTutorial", parent, 0, 25, 768, 890);
			area.transform.localPosition = new Vector3(0, 25, 10);
			swipe = area.gameObject.AddComponent<SwipeBehaviour>();
			swipe.horizontalyThreshold = 100;
			swipe.verticalyThreshold = 400;
			ViewKit.Touchable("BordoSinistro", parent, -320, -40, 80, 80).transform.localPosition = new Vector3(-320, -40, 20);
			ViewKit.Touchable("BordoDestro", parent, 320, -40, 80, 80).transform.localPosition = new Vector3(320, -40, 20);

			dots = ViewKit.Add<PageIndicator>("Indicatore", parent, 0, -440);
			dots.actualPageIndicator = ViewKit.Add<tk2dSprite>("Pallino", dots.transform).gameObject;
			dots.activeIndicatorColor = Color.white;
			dots.inactiveIndicatorColor = Color.gray;
			return pm;
		}

		/// <summary>Page n of a tutorial (of the settings' or of the help's), linked to the next.</summary>
		static GameObject Passo(string path, int n)
		{
			var step = ViewKit.Add<TutorialStep>("Passo" + n, null);
			bool aiuti = path == TutorialAiuti;
			if (aiuti)
			{
				ViewKit.Testo("Titolo", step.transform, 0, 300, PassiAiuti[n, 0]);
				ViewKit.Testo("Testo", step.transform, 0, 150, PassiAiuti[n, 1]);
			}
			else
				ViewKit.Testo("Testo", step.transform, 0, 150, Passi[n]);
			if (n + 1 < (aiuti ? PassiAiuti.GetLength(0) : Passi.Length))
				step.nextStep = ViewKit.Prefab(path + "/Passo" + (n + 1)).GetComponent<TutorialStep>();
			return step.gameObject;
		}

		/// <summary>
		/// The tutorial overlay, in the menu (which moves it away with itself) and nearer the main
		/// camera (its body comes to rest at z -50), so it takes the taps over the menu's pages; its
		/// back closes it.
		/// </summary>
		static GameObject Overlay()
		{
			var root = ViewKit.Node("TutorialStandalone", null, 0, 0, -150);
			var ts = root.AddComponent<TutorialSectionStandalone>();
			ts.corpo = ViewKit.Node("Corpo", root.transform, 0, 1025);
			ViewKit.Testo("Titolo", ts.corpo.transform, 0, 470, R.SETTINGS_TUTORIAL);
			ts.back = ViewKit.Button("Indietro", ts.corpo.transform, -320, 470, 100, 70);
			ts.back.transform.localPosition = new Vector3(-320, 470, -5);
			ts.back.GetComponent<TouchableBehavior>().isEscapeKey = true;
			ts.maxPageNumber = Passi.Length;
			ts.tutorialPageManager = Pagine(ts.corpo.transform, Tutorial, out ts.inputHandler, out ts.pIndicator);
			return root;
		}

		/// <summary>The welcome banner and the bonus banner: each rests above the screen, its text hanging below it.</summary>
		static GameObject Banner()
		{
			var root = ViewKit.Node("Benvenuti", null);
			var b = ViewKit.Add<Benvenuto>("Benvenuto", root.transform, 0, 685, 50);
			b.fraseBenvenuto = ViewKit.Text("FraseBenvenuto", b.transform, 0, -60);
			b.transform2 = ViewKit.Node("Bonus", root.transform, 0, 685, 50).transform;
			b.fraseBenvenuto2 = ViewKit.Text("FraseBonus", b.transform2, 0, -60);
			return root;
		}

		/// <summary>The rating popup, on its own camera (the menu's input is off meanwhile).</summary>
		static GameObject Vota()
		{
			var root = ViewKit.Node("PopupVota", null, -12000, 3000);
			ViewKit.InputCamera("CameraPopupVota", root.transform, 0, 0, 20);
			var pv = root.AddComponent<PopupVota>();
			ViewKit.Testo("Titolo", root.transform, 0, 150, R.POPUP_VOTA_TITOLO);
			pv.ok = ViewKit.Button("Vota", root.transform, 0, 30, 400, 80, R.POPUP_VOTA_ADESSO);
			pv.dopo = ViewKit.Button("Dopo", root.transform, 0, -80, 400, 80, R.POPUP_VOTA_DOPO);
			pv.mai = ViewKit.Button("Mai", root.transform, 0, -190, 400, 80, R.POPUP_VOTA_MAI);
			return root;
		}
	}
}
