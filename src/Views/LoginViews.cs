using UnityEngine;
using R = GoogleFu.Testi.rowIds;

namespace Views
{
	/// <summary>
	/// The login screen (GlobalManager.loginPrefab), the full-screen wait popup and the loading
	/// splash of the automatic login.
	/// </summary>
	public static class LoginViews
	{
		public static void Register()
		{
			Resources.Register("Prefab/Login", Login);

			// Shown (and found by its tag) while a request runs; input is off meanwhile.
			Resources.Register("Prefab/PopupTuttoSchermo", () =>
			{
				var root = ViewKit.Node("PopupTuttoSchermo", null, 0, 0, -10);
				root.tag = "PopupTuttoSchermo";
				ViewKit.Text("Testo", root.transform, 0, 0);
				return root;
			});

			// Only destroy-by-tag removes the splash, so it carries the wait popup's tag.
			Resources.Register("Prefab/LoadingSplash", () =>
			{
				var root = ViewKit.Node("LoadingSplash", null, 0, 0, -10);
				root.tag = "PopupTuttoSchermo";
				var ls = root.AddComponent<LoadingSplash>();
				ViewKit.Testo("Caricamento", root.transform, 0, 60, R.LOADING_LABEL);
				ls.sprite = ViewKit.Sliced("Barra", root.transform, 0, 0, 3, 20);
				ls.text = ViewKit.Text("Suggerimento", root.transform, 0, -80);
				ls.keys = new string[17];
				for (int i = 0; i < ls.keys.Length; i++)
					ls.keys[i] = "TESTO_LOADING_" + i;
				return root;
			});
		}

		/// <summary>
		/// The root (tag "Login") holds LoginManager and OpenKeyboard. Page 0 rests on screen at
		/// (0, 0, 500), the other pages 1000 units to its right, where LoginManager slides them in
		/// from and back to. Page 0's and page 1's contents sit at x = 0, as their slides expect.
		/// </summary>
		static GameObject Login()
		{
			var root = ViewKit.Node("Login", null);
			root.tag = "Login";
			var lm = root.AddComponent<LoginManager>();
			lm.op = root.AddComponent<OpenKeyboard>();
			lm.op.colorInsert = Color.white;
			lm.op.colorEmpty = Color.gray;

			lm.separatori = new tk2dSprite[6];
			for (int i = 0; i < lm.separatori.Length; i++)
				lm.separatori[i] = ViewKit.Add<tk2dSprite>("Separatore" + i, root.transform, 0, 165 - 110 * i);

			var back = ViewKit.Button("Indietro", root.transform, -320, 440, 100, 70);
			back.GetComponent<TouchableBehavior>().isEscapeKey = true;
			back.transform.localScale = Vector3.zero;
			lm.bottoneBack = back.gameObject;

			var p = new PaginaLoginGUI[7];
			for (int i = 0; i < p.Length; i++)
				p[i] = ViewKit.Add<PaginaLoginGUI>("Pagina" + i, root.transform, i == 0 ? 0 : 1000, 0, 500);
			lm.pagineLoginGUIs = p;

			// 0: the choice of how to play
			var t = p[0].transform;
			lm.titolo = ViewKit.Testo("Titolo", t, 0, 420, R.LOGIN_CAPS);
			var fb = ViewKit.Button("LoginFacebook", t, 0, 220, 400, 80, R.LOGIN_CON_FACEBOOK);
			lm.loginFacebookBonus = ViewKit.Add<tk2dSprite>("BonusFacebook", fb.transform, 230, 0).gameObject;
			p[0].bottoni = new[] {
				fb,
				ViewKit.Button("LoginCalneza", t, 0, 110, 400, 80, R.LOGIN_CON_CALNEZA),
				ViewKit.Button("CreaAccount", t, 0, 0, 400, 80, R.REGISTRATI_A_CALNEZA),
				ViewKit.Button("ProcediOffline", t, 0, -110, 400, 80, R.PROCEDI_OFFLINE),
				ViewKit.Button("PaginaFan", t, 0, -300, 200, 60)
			};
			p[0].contenuti = System.Array.ConvertAll(p[0].bottoni, b => b.gameObject);
			p[0].toBeRemoved = new[] { ViewKit.Add<tk2dSprite>("Logo", t, 0, 340).gameObject };

			// 1: log in with an account
			t = p[1].transform;
			ViewKit.Testo("Titolo", t, 0, 420, R.LOGIN_CAPS);
			tk2dTextMesh username, password;
			p[1].bottoni = new[] {
				Campo("Username", t, 220, R.USERNAME, out username),
				Campo("Password", t, 110, R.PASSWORD, out password),
				ViewKit.Button("Accedi", t, 0, -20, 300, 80, R.LOGIN),
				ViewKit.Button("RecuperaDati", t, 0, -140, 400, 70, R.RECUPERA_DATI)
			};
			p[1].keyboardTexts = new[] { username, password };
			p[1].contenuti = System.Array.ConvertAll(p[1].bottoni, b => b.gameObject);
			p[1].feedbackText = ViewKit.Text("Esito", t, 0, -240);

			// 2: register; the register button works only once the privacy checkbox is ticked
			t = p[2].transform;
			ViewKit.Testo("Titolo", t, 0, 420, R.REGISTRAZIONE_CAPS);
			tk2dTextMesh nuovoNome, nuovaPassword, email;
			var registrati = ViewKit.Button("Registrati", t, 0, -200, 300, 80, R.REGISTRATI);
			p[2].bottoni = new[] {
				Campo("ScegliUsername", t, 300, R.USERNAME, out nuovoNome),
				Campo("ScegliPassword", t, 200, R.PASSWORD, out nuovaPassword),
				Campo("Email", t, 40, R.EMAIL, out email),
				registrati,
				ViewKit.Button("LeggiInformativa", t, 40, -90, 400, 60, R.PRIVACY_INFO_LABEL)
			};
			p[2].keyboardTexts = new[] { nuovoNome, nuovaPassword, email };
			p[2].feedbackText = ViewKit.Text("Esito", t, 0, -300);
			lm.showPassword = ViewKit.Button("MostraPassword", t, 40, 130, 300, 50, R.VISUALIZZA_PASSWORD);
			lm.sprteShowPassword = Spunta(lm.showPassword.transform, -180);
			var cf = p[2].gameObject.AddComponent<CheckForms>();
			cf.submitButton = registrati;
			var ci = ViewKit.Button("AccettoInformativa", t, -250, -90, 60, 60).gameObject.AddComponent<CheckInformativa>();
			ci.cf = cf;
			ci.v = Spunta(ci.transform, 0).gameObject;

			// 3: the nickname of a new Facebook player
			t = p[3].transform;
			ViewKit.Testo("Titolo", t, 0, 420, R.SCEGLI_NICK_CAPS);
			tk2dTextMesh nickname;
			p[3].bottoni = new[] {
				Campo("ScegliNickname", t, 220, R.USERNAME, out nickname),
				ViewKit.Button("RegistratiConFacebook", t, 0, 80, 300, 80, R.REGISTRATI)
			};
			p[3].keyboardTexts = new[] { nickname };
			p[3].feedbackText = ViewKit.Text("Esito", t, 0, -40);

			// 4: the privacy notice
			t = p[4].transform;
			ViewKit.Testo("Titolo", t, 0, 420, R.INFORMATIVA_PRIVACY_CALNEZA_CAPS);
			p[4].bottoni = new[] { ViewKit.Button("AccettaInformativa", t, 0, -300, 300, 80, R.ACCETTA_INFORMATIVA_PRIVACY) };

			// 5: recover the data by email
			t = p[5].transform;
			ViewKit.Testo("Titolo", t, 0, 420, R.RECUPERA_DATI_CAPS);
			ViewKit.Testo("Spiegazione", t, 0, 330, R.RECUPERA_DATI_DESC);
			tk2dTextMesh mailRecupero;
			p[5].bottoni = new[] {
				Campo("EmailRecupero", t, 220, R.EMAIL, out mailRecupero),
				ViewKit.Button("InviaEmail", t, 0, 100, 300, 80, R.INVIA)
			};
			p[5].keyboardTexts = new[] { mailRecupero };

			// 6: the forced password change after a reset
			t = p[6].transform;
			ViewKit.Testo("Titolo", t, 0, 420, R.MODIFICA_PASSWORD_CAPS);
			ViewKit.Testo("Spiegazione", t, 0, 330, R.PASSWORD_PROVVISORIA);
			tk2dTextMesh passwordNuova;
			lm.showPassword7 = ViewKit.Button("MostraNuovaPassword", t, 40, 150, 300, 50, R.VISUALIZZA_PASSWORD);
			lm.sprteShowPassword7 = Spunta(lm.showPassword7.transform, -180);
			p[6].bottoni = new[] {
				Campo("NuovaPassword", t, 220, R.SETTINGS_ACCOUNT_CHANGE_PSW_HINT1, out passwordNuova),
				lm.showPassword7,
				ViewKit.Button("CambiaPassword", t, 0, 40, 300, 80, R.SALVA_MODIFICHE)
			};
			p[6].keyboardTexts = new[] { passwordNuova };
			return root;
		}

		/// <summary>A text field: a button whose label is the text the keyboard edits.</summary>
		static ButtonBehaviour Campo(string name, Transform page, float y, R placeholder, out tk2dTextMesh text)
		{
			var b = ViewKit.Button(name, page, 0, y, 400, 70);
			text = ViewKit.Testo(name + "Testo", b.transform, 0, 0, placeholder);
			return b;
		}

		/// <summary>A tick beside a checkbox, hidden by scale until checked.</summary>
		static tk2dTextMesh Spunta(Transform box, float x)
		{
			var v = ViewKit.Text("Spunta", box, x, 0, "v");
			v.transform.localScale = Vector3.zero;
			return v;
		}
	}
}
