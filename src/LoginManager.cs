/*
 * Runs the game's login screen as seven pages held in pagineLoginGUIs. The pages slide in and out
 * as the player chooses Facebook login, username login, registration, data recovery, a forced
 * password change or offline play. Button handlers start coroutines that disable
 * GlobalManager.instance.fmp, run page and separator animations in parallel through
 * CoroutineUtils.RunParallel, then re-enable it and point the shared back button at the route for
 * the page now shown. Server requests go through MMLib.instance.loginService with success and
 * failure callbacks. Successful logins fill GlobalManager.instance and PlayerPrefsManager and end
 * by raising Procedi, while failures turn error codes into localized popups. Typed passwords are
 * kept in passwordLogin and passwordInserita, so a field's visible text can be masked with
 * asterisks without losing the value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.shephertz.app42.paas.sdk.csharp;
using IxdeVik;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Page indices as wired in Start: 0 start page, 1 username login, 2 registration, 3 username entry
/// for a Facebook sign-up, 4 terms, 5 data recovery, 6 forced password change.
/// </summary>
public class LoginManager : MonoBehaviour
{
	/// <summary>
	/// Error record built by FacebookLoginFailed and CreateNewUserUsingFacebookFailure; JsonConvert
	/// writes both public fields into the stored JSON document.
	/// </summary>
	public class ErrorCodeAndMessage
	{
		public int errorCode;

		public string errorMessage;
	}

	/// <summary>
	/// Every method reads this array by fixed index, so it must hold at least seven pages in the
	/// order listed above.
	/// </summary>
	public PaginaLoginGUI[] pagineLoginGUIs;

	/// <summary>
	/// Faded by FadeSeparators, which matches each entry of a bool[] to the separator at the same
	/// index.
	/// </summary>
	public tk2dSprite[] separatori;

	public tk2dTextMesh titolo;

	/// <summary>
	/// Its click handlers are cleared with DeleteClickEvents after each transition and replaced
	/// with the route back from the page now shown.
	/// </summary>
	public GameObject bottoneBack;

	/// <summary>
	/// Hidden in Start once PlayerPrefsManager.loggedOnceInFacebook is set.
	/// </summary>
	public GameObject loginFacebookBonus;

	/// <summary>
	/// Toggles masking of the registration password field, page 2 text 1.
	/// </summary>
	public ButtonBehaviour showPassword;

	/// <summary>
	/// Toggles masking of the forced-change password field, page 6 text 0.
	/// </summary>
	public ButtonBehaviour showPassword7;

	/// <summary>
	/// Scaled to zero while the registration password is masked and to one while it is shown in
	/// clear.
	/// </summary>
	public tk2dTextMesh sprteShowPassword;

	public tk2dTextMesh sprteShowPassword7;

	public OpenKeyboard op;

	public string accessTokenWilly;

	/// <summary>
	/// Kept in a field so the OK delegate in OnSuccessCalnezaRegistrationIterator can destroy the
	/// popup it instantiated.
	/// </summary>
	private GameObject popupAvvisoSistema;

	/// <summary>
	/// Set from op.insertedText when the login password keyboard closes; the login request sends
	/// this value, not the field's text.
	/// </summary>
	private string passwordLogin = string.Empty;

	/// <summary>
	/// One value shared by the registration page and the forced-change page. Both password fields
	/// write it on close, and both show-password toggles restore it into their field.
	/// </summary>
	private string passwordInserita = string.Empty;

	/// <summary>
	/// True while the registration password field shows asterisks; it is also passed to the
	/// keyboard call for that field.
	/// </summary>
	private bool registrationPasswordSecure = true;

	private bool registrationPasswordSecure7 = true;

	/// <summary>
	/// Cleared by SpostaSu; SpostaGiu lowers the screen only if the flag is still set after its
	/// wait.
	/// </summary>
	private bool spostagiu = true;

	/// <summary>
	/// The offline path checks it for null, but the other paths invoke it directly, so a subscriber
	/// is expected before any online login can complete.
	/// </summary>
	internal event Action Procedi;

	/// <summary>
	/// Binds each page button to its handler by fixed page and button index, then shows the notice
	/// left by a password reset before the scene reload.
	/// </summary>
	private void Start()
	{
		// Flips masking on the registration password. Masking fills the field with as many
		// asterisks as it currently has characters, so a five-character entry becomes "*****";
		// unmasking writes passwordInserita back.
		showPassword.ClickButtonEvent += delegate
		{
			registrationPasswordSecure = !registrationPasswordSecure;
			if (registrationPasswordSecure)
			{
				sprteShowPassword.transform.localScale = Vector3.zero;
				// The count comes from the field text, so masking an already masked field keeps
				// the same number of asterisks.
				int length = pagineLoginGUIs[2].keyboardTexts[1].text.Length;
				string text = string.Empty;
				for (int i = 0; i < length; i++)
				{
					text += "*";
				}
				pagineLoginGUIs[2].keyboardTexts[1].text = text;
				pagineLoginGUIs[2].keyboardTexts[1].Commit();
			}
			else
			{
				sprteShowPassword.transform.localScale = Vector3.one;
				// Shows the value captured when the keyboard last closed, not whatever the field
				// displayed.
				pagineLoginGUIs[2].keyboardTexts[1].text = passwordInserita;
				pagineLoginGUIs[2].keyboardTexts[1].Commit();
			}
		};
		// Same toggle for page 6. It also restores passwordInserita, so pages 2 and 6 share one
		// stored password.
		showPassword7.ClickButtonEvent += delegate
		{
			registrationPasswordSecure7 = !registrationPasswordSecure7;
			if (registrationPasswordSecure7)
			{
				sprteShowPassword7.transform.localScale = Vector3.zero;
				int length = pagineLoginGUIs[6].keyboardTexts[0].text.Length;
				string text = string.Empty;
				for (int i = 0; i < length; i++)
				{
					text += "*";
				}
				pagineLoginGUIs[6].keyboardTexts[0].text = text;
				pagineLoginGUIs[6].keyboardTexts[0].Commit();
			}
			else
			{
				sprteShowPassword7.transform.localScale = Vector3.one;
				pagineLoginGUIs[6].keyboardTexts[0].text = passwordInserita;
				pagineLoginGUIs[6].keyboardTexts[0].Commit();
			}
		};
		if (PlayerPrefsManager.loggedOnceInFacebook)
		{
			loginFacebookBonus.SetActive(false);
		}
		// Start page buttons: Facebook, username login, registration, offline, and an external fan
		// page link.
		pagineLoginGUIs[0].bottoni[0].ClickButtonEvent += BottoneFacebookHandler;
		pagineLoginGUIs[0].bottoni[1].ClickButtonEvent += LoginCalnezaHandler;
		pagineLoginGUIs[0].bottoni[2].ClickButtonEvent += RegistrazioneCalnezaHandler;
		pagineLoginGUIs[0].bottoni[3].ClickButtonEvent += ProcediOfflineHandler;
		pagineLoginGUIs[0].bottoni[4].ClickButtonEvent += delegate
		{
			Application.OpenURL("https://fanpage.example/pages/fan-page");
		};
		// Login page: username field, password field, login, and the way to data recovery.
		pagineLoginGUIs[1].bottoni[0].ClickButtonEvent += HandleInserimentoNomeUtente;
		pagineLoginGUIs[1].bottoni[1].ClickButtonEvent += HandleInserimentoPassword;
		pagineLoginGUIs[1].bottoni[2].ClickButtonEvent += HandleLoginWithCalnezaButton;
		pagineLoginGUIs[1].bottoni[3].ClickButtonEvent += VaiARecuperoDati;
		pagineLoginGUIs[2].bottoni[0].ClickButtonEvent += HandleInserimentoNomeUtentePagina3;
		pagineLoginGUIs[2].bottoni[1].ClickButtonEvent += HandleInserimentoPasswordPagina3;
		pagineLoginGUIs[2].bottoni[2].ClickButtonEvent += HandleInserimentoMailPagina3;
		pagineLoginGUIs[2].bottoni[3].ClickButtonEvent += HandleRegistrationWithCalnezaButton;
		pagineLoginGUIs[2].bottoni[4].ClickButtonEvent += HandleGuardaInformativa;
		pagineLoginGUIs[3].bottoni[0].ClickButtonEvent += HandleInserimentoNomeUtentePagina4;
		pagineLoginGUIs[3].bottoni[1].ClickButtonEvent += HandleSignUpWithFacebookButton;
		pagineLoginGUIs[4].bottoni[0].ClickButtonEvent += HandleAccettaTOS;
		pagineLoginGUIs[5].bottoni[0].ClickButtonEvent += HandleInserimentoMailPagina6;
		pagineLoginGUIs[5].bottoni[1].ClickButtonEvent += GoResetPassword;
		pagineLoginGUIs[6].bottoni[0].ClickButtonEvent += HandleInserimentoPasswordPagina7;
		pagineLoginGUIs[6].bottoni[2].ClickButtonEvent += CambiaPassword;
		// Click sounds are added as extra subscribers on action buttons only; the text-field
		// buttons get none.
		pagineLoginGUIs[0].bottoni[0].ClickButtonEvent += delegate
		{
			SoundEffectManager.instance.Play(Audio.Button, 1f);
		};
		pagineLoginGUIs[0].bottoni[1].ClickButtonEvent += delegate
		{
			SoundEffectManager.instance.Play(Audio.Button, 1f);
		};
		pagineLoginGUIs[0].bottoni[2].ClickButtonEvent += delegate
		{
			SoundEffectManager.instance.Play(Audio.Button, 1f);
		};
		pagineLoginGUIs[0].bottoni[3].ClickButtonEvent += delegate
		{
			SoundEffectManager.instance.Play(Audio.Button, 1f);
		};
		pagineLoginGUIs[1].bottoni[2].ClickButtonEvent += delegate
		{
			SoundEffectManager.instance.Play(Audio.Button, 1f);
		};
		pagineLoginGUIs[1].bottoni[3].ClickButtonEvent += delegate
		{
			SoundEffectManager.instance.Play(Audio.Button, 1f);
		};
		pagineLoginGUIs[2].bottoni[3].ClickButtonEvent += delegate
		{
			SoundEffectManager.instance.Play(Audio.Button, 1f);
		};
		pagineLoginGUIs[3].bottoni[1].ClickButtonEvent += delegate
		{
			SoundEffectManager.instance.Play(Audio.Button, 1f);
		};
		pagineLoginGUIs[4].bottoni[0].ClickButtonEvent += delegate
		{
			SoundEffectManager.instance.Play(Audio.Button, 1f);
		};
		pagineLoginGUIs[5].bottoni[1].ClickButtonEvent += delegate
		{
			SoundEffectManager.instance.Play(Audio.Button, 1f);
		};
		pagineLoginGUIs[6].bottoni[0].ClickButtonEvent += delegate
		{
			SoundEffectManager.instance.Play(Audio.Button, 1f);
		};
		pagineLoginGUIs[6].bottoni[2].ClickButtonEvent += delegate
		{
			SoundEffectManager.instance.Play(Audio.Button, 1f);
		};
		// A value of 1 means the scene was reloaded by a successful GoResetPassword. The notice
		// shows once, and the flag is reset to 0 on every Start.
		if (PlayerPrefs.GetInt("PASSWORD_RESETTED", 0) == 1)
		{
			PopupConferma.initAcknowledgeAlert(transform, true, "DATI_RECUPERATI".t(), -50f);
		}
		PlayerPrefs.SetInt("PASSWORD_RESETTED", 0);
	}

	/// <summary>
	/// Requests a reset for the email typed on page 5. On success it sets PASSWORD_RESETTED and
	/// reloads scene 0, so Start shows the notice after the reload. On failure it shows an error,
	/// hides the wait popup and re-enables fmp.
	/// </summary>
	private void GoResetPassword(ButtonBehaviour arg1, TouchSample arg2)
	{
		// fmp is re-enabled only in the failure callback; on success the scene reload follows
		// instead.
		GlobalManager.instance.fmp.enabled = false;
		op.ForceClose();
		FullScreenWaitPopupFactory.ShowFullScreenWaitPopup("LOADING_RECUPERO".t());
		MMLib.instance.loginService.ResetPassword(pagineLoginGUIs[5].keyboardTexts[0].text, delegate(JObject j)
		{
			Debug.Log(j);
			PlayerPrefs.SetInt("PASSWORD_RESETTED", 1);
			Application.LoadLevel(0);
		}, delegate(int i, string e)
		{
			Debug.Log(i + "," + e);
			PopupConferma.initAcknowledgeAlert(transform, true, "ERRORE_MAIL_RECUPERO".t(), -50f);
			FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
			GlobalManager.instance.fmp.enabled = true;
		});
	}

	/// <summary>
	/// Raises the screen for the email keyboard and starts SpostaGiu by name when any keyboard
	/// close is reported.
	/// </summary>
	private void HandleInserimentoMailPagina6(ButtonBehaviour arg1, TouchSample arg2)
	{
		StartCoroutine(SpostaSu());
		StartCoroutine(op.OpenKeyboardToText(pagineLoginGUIs[5].keyboardTexts[0], TypeText.EVERYTHING, "EMAIL".t(), 36, false, string.Empty));
		op.KeyboardClosedEvent += delegate
		{
			StartCoroutine("SpostaGiu");
		};
	}

	/// <summary>
	/// Runs when a login reply has ChangePassword set. Page 6 slides in while the login page's
	/// content is removed, and the back button is cleared without a new handler, so this page
	/// offers no way back.
	/// </summary>
	private IEnumerator VaiACambioPasswordForzato()
	{
		GlobalManager.instance.fmp.enabled = false;
		op.ForceClose();
		List<IEnumerator> enums = new List<IEnumerator>();
		// Pages are parked 1000 units apart horizontally, and each transition moves a page by one
		// such step over 0.75 s.
		enums.Add(pagineLoginGUIs[6].transform.MoveToLocalPosition(pagineLoginGUIs[6].transform.localPosition + Vector3.left * 1000f, 0.75f, new Interpolation(Interpolate.EaseInCubic)));
		// true fades that separator's alpha to 1 and false fades it to 0; here separators 0 to 2
		// and 5 stay visible.
		enums.Add(RemovePage2(1, new bool[7] { true, true, true, false, false, true, false }));
		yield return StartCoroutine(CoroutineUtils.RunParallel(this, enums));
		// The root moves 1000 left and each child 1000 right. For an unscaled root these cancel,
		// so the children stay where they are on screen while the root carries the offset.
		pagineLoginGUIs[1].transform.localPosition += Vector3.left * 1000f;
		foreach (GameObject g in pagineLoginGUIs[1].contenuti)
		{
			g.transform.localPosition += Vector3.right * 1000f;
		}
		bottoneBack.GetComponent<ButtonBehaviour>().DeleteClickEvents();
		FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
		GlobalManager.instance.fmp.enabled = true;
	}

	/// <summary>
	/// Opens the data recovery page (5) from the login page.
	/// </summary>
	private void VaiARecuperoDati(ButtonBehaviour arg1, TouchSample arg2)
	{
		GlobalManager.instance.fmp.enabled = false;
		op.ForceClose();
		StartCoroutine(VaiARecuperoDatiIterator(arg1, arg2));
	}

	/// <summary>
	/// Slides page 5 in while the login page's content is removed, then wires back to
	/// BackToLoginFromRecupero.
	/// </summary>
	private IEnumerator VaiARecuperoDatiIterator(ButtonBehaviour arg1, TouchSample arg2)
	{
		List<IEnumerator> enums = new List<IEnumerator>();
		enums.Add(pagineLoginGUIs[5].transform.MoveToLocalPosition(pagineLoginGUIs[5].transform.localPosition + Vector3.left * 1000f, 0.75f, new Interpolation(Interpolate.EaseInCubic)));
		enums.Add(RemovePage2(1, new bool[7] { true, true, true, false, false, true, false }));
		yield return StartCoroutine(CoroutineUtils.RunParallel(this, enums));
		bottoneBack.GetComponent<ButtonTransformEffects>().Setup(Vector3.one);
		pagineLoginGUIs[1].transform.localPosition += Vector3.left * 1000f;
		foreach (GameObject g in pagineLoginGUIs[1].contenuti)
		{
			g.transform.localPosition += Vector3.right * 1000f;
		}
		bottoneBack.GetComponent<ButtonBehaviour>().DeleteClickEvents();
		bottoneBack.GetComponent<ButtonBehaviour>().ClickButtonEvent += BackToLoginFromRecupero;
		GlobalManager.instance.fmp.enabled = true;
	}

	private void BackToLoginFromRecupero(ButtonBehaviour arg1, TouchSample arg2)
	{
		GlobalManager.instance.fmp.enabled = false;
		op.ForceClose();
		StartCoroutine(BackToLoginFromRecuperoIterator());
	}

	/// <summary>
	/// Slides pages 5 and 1 right by 1000 together, undoing VaiARecuperoDatiIterator, and makes
	/// back lead to the start page again.
	/// </summary>
	private IEnumerator BackToLoginFromRecuperoIterator()
	{
		List<IEnumerator> enums = new List<IEnumerator>();
		enums.Add(pagineLoginGUIs[5].transform.MoveToLocalPosition(pagineLoginGUIs[5].transform.localPosition + Vector3.right * 1000f, 0.75f, new Interpolation(Interpolate.EaseInCubic)));
		enums.Add(pagineLoginGUIs[1].transform.MoveToLocalPosition(pagineLoginGUIs[1].transform.localPosition + Vector3.right * 1000f, 0.75f, new Interpolation(Interpolate.EaseInCubic)));
		yield return StartCoroutine(CoroutineUtils.RunParallel(this, enums));
		bottoneBack.GetComponent<ButtonBehaviour>().DeleteClickEvents();
		bottoneBack.GetComponent<ButtonBehaviour>().ClickButtonEvent += BackToFirstPageFromLoginCalneza;
		GlobalManager.instance.fmp.enabled = true;
	}

	/// <summary>
	/// Marks the terms accepted, then reuses the back-button transition to return to the
	/// registration page.
	/// </summary>
	private void HandleAccettaTOS(ButtonBehaviour arg1, TouchSample arg2)
	{
		CheckInformativa.instance.accepted = true;
		BackToRegistrazioneFromInformativa(arg1, arg2);
	}

	/// <summary>
	/// Asks for confirmation first. Only the yes button opens the localized privacy URL and marks
	/// CheckInformativa accepted, and either button destroys the popup.
	/// </summary>
	private void HandleGuardaInformativa(ButtonBehaviour arg1, TouchSample arg2)
	{
		op.ForceClose();
		PopupConferma pc = PopupConferma.initAlertPopup(transform, PopupConferma.PopupType.CONFIRM_ALERT, -100f);
		pc.Text = "ABBANDONO_APP".t();
		pc.no.ClickButtonEvent += delegate
		{
			Destroy(pc.gameObject);
		};
		pc.si.ClickButtonEvent += delegate
		{
			Application.OpenURL("PRIVACY_URL".t());
			CheckInformativa.instance.accepted = true;
			Destroy(pc.gameObject);
		};
	}

	/// <summary>
	/// Slides the registration page out and page 4 in, fades all separators out (new bool[6] is all
	/// false), and points back at BackToRegistrazioneFromInformativa.
	/// </summary>
	private IEnumerator HandleGuardaInformativaIterator()
	{
		List<IEnumerator> enums = new List<IEnumerator>();
		enums.Add(pagineLoginGUIs[2].transform.MoveToLocalPosition(pagineLoginGUIs[2].transform.localPosition + Vector3.left * 1000f, 0.75f, new Interpolation(Interpolate.EaseInCubic)));
		enums.Add(pagineLoginGUIs[4].transform.MoveToLocalPosition(pagineLoginGUIs[4].transform.localPosition + Vector3.left * 1000f, 0.75f, new Interpolation(Interpolate.EaseInCubic), 0.35f));
		enums.Add(bottoneBack.transform.LocalScaleTo(Vector3.one, 0.3f, new Interpolation(Interpolate.EaseInCubic), 1f));
		enums.Add(FadeSeparators(new bool[6], 0.3f));
		yield return StartCoroutine(CoroutineUtils.RunParallel(this, enums));
		bottoneBack.GetComponent<ButtonTransformEffects>().Setup(Vector3.one);
		bottoneBack.GetComponent<ButtonBehaviour>().DeleteClickEvents();
		bottoneBack.GetComponent<ButtonBehaviour>().ClickButtonEvent -= BackToFirstPageFromRegistrazioneCalneza;
		bottoneBack.GetComponent<ButtonBehaviour>().ClickButtonEvent += BackToRegistrazioneFromInformativa;
		GlobalManager.instance.fmp.enabled = true;
	}

	/// <summary>
	/// Reverse of HandleGuardaInformativaIterator. Page 4 slides right and page 2 returns,
	/// separators 0 to 3 fade in and 4 to 5 fade out, and back again leads to the start page.
	/// </summary>
	private IEnumerator BackToRegistrazioneFromInformativaIterator()
	{
		List<IEnumerator> enums = new List<IEnumerator>();
		enums.Add(pagineLoginGUIs[4].transform.MoveToLocalPosition(pagineLoginGUIs[4].transform.localPosition + Vector3.right * 1000f, 0.75f, new Interpolation(Interpolate.EaseInCubic)));
		enums.Add(pagineLoginGUIs[2].transform.MoveToLocalPosition(pagineLoginGUIs[2].transform.localPosition + Vector3.right * 1000f, 0.75f, new Interpolation(Interpolate.EaseInCubic), 0.35f));
		enums.Add(bottoneBack.transform.LocalScaleTo(Vector3.one, 0.3f, new Interpolation(Interpolate.EaseInCubic), 1f));
		enums.Add(FadeSeparators(new bool[6] { true, true, true, true, false, false }, 0.3f, 0.3f));
		yield return StartCoroutine(CoroutineUtils.RunParallel(this, enums));
		bottoneBack.GetComponent<ButtonTransformEffects>().Setup(Vector3.one);
		bottoneBack.GetComponent<ButtonBehaviour>().DeleteClickEvents();
		bottoneBack.GetComponent<ButtonBehaviour>().ClickButtonEvent += BackToFirstPageFromRegistrazioneCalneza;
		bottoneBack.GetComponent<ButtonBehaviour>().ClickButtonEvent -= BackToRegistrazioneFromInformativa;
		GlobalManager.instance.fmp.enabled = true;
	}

	private void HandleLoginWithCalnezaButton(ButtonBehaviour arg1, TouchSample arg2)
	{
		StartCoroutine(HandleLoginWithCalnezaButtonIterator());
	}

	/// <summary>
	/// Shows the wait popup, clears the feedback text and waits 0.75 s before sending the request.
	/// </summary>
	private IEnumerator HandleLoginWithCalnezaButtonIterator()
	{
		GlobalManager.instance.fmp.enabled = false;
		op.ForceClose();
		FullScreenWaitPopupFactory.ShowFullScreenWaitPopup("CONTROLLO_DATI".t());
		pagineLoginGUIs[1].feedbackText.text = string.Empty;
		pagineLoginGUIs[1].feedbackText.Commit();
		yield return new WaitForSeconds(0.75f);
		// Username and password are saved to PlayerPrefsManager before the reply arrives, so they
		// are stored whether or not this login succeeds.
		PlayerPrefsManager.username = pagineLoginGUIs[1].keyboardTexts[0].text;
		PlayerPrefsManager.password = passwordLogin;
		// The reply arrives in OnSuccessCalnezaLogin or OnFailureCalnezaLogin.
		MMLib.instance.loginService.LoginUsingPlainUser(pagineLoginGUIs[1].keyboardTexts[0].text, passwordLogin, OnSuccessCalnezaLogin, OnFailureCalnezaLogin);
	}

	private void HandleRegistrationWithCalnezaButton(ButtonBehaviour arg1, TouchSample arg2)
	{
		StartCoroutine(HandleRegistrationWithCalnezaButtonIterator());
	}

	/// <summary>
	/// Sends page 2's username (text 0), passwordInserita and email (text 2). Unlike login, nothing
	/// is saved locally beforehand.
	/// </summary>
	private IEnumerator HandleRegistrationWithCalnezaButtonIterator()
	{
		GlobalManager.instance.fmp.enabled = false;
		op.ForceClose();
		FullScreenWaitPopupFactory.ShowFullScreenWaitPopup("CONTROLLO_DATI".t());
		pagineLoginGUIs[2].feedbackText.text = string.Empty;
		pagineLoginGUIs[2].feedbackText.Commit();
		yield return new WaitForSeconds(0.75f);
		MMLib.instance.loginService.CreateNewPlainUser(pagineLoginGUIs[2].keyboardTexts[0].text, passwordInserita, pagineLoginGUIs[2].keyboardTexts[2].text, OnSuccessCalnezaRegistration, OnFailureCalnezaRegistration);
	}

	private void HandleSignUpWithFacebookButton(ButtonBehaviour arg1, TouchSample arg2)
	{
		StartCoroutine(HandleSignUpWithFacebookButtonIterator());
	}

	/// <summary>
	/// Creates an account through Facebook with the username typed on page 3 and the same three
	/// permissions as login. Page 3 is reached only when FacebookLoginFailed gets code 608.
	/// </summary>
	private IEnumerator HandleSignUpWithFacebookButtonIterator()
	{
		GlobalManager.instance.fmp.enabled = false;
		op.ForceClose();
		FullScreenWaitPopupFactory.ShowFullScreenWaitPopup("CONTROLLO_DATI".t());
		yield return new WaitForSeconds(0.75f);
		pagineLoginGUIs[3].feedbackText.text = string.Empty;
		pagineLoginGUIs[3].feedbackText.Commit();
		MMLib.instance.loginService.CreateNewUserUsingFacebook(new string[3] { "public_profile", "email", "user_friends" }, pagineLoginGUIs[3].keyboardTexts[0].text, CreateNewUserUsingFacebookSuccess, CreateNewUserUsingFacebookFailure);
	}

	private void HandleInserimentoNomeUtente(ButtonBehaviour arg1, TouchSample arg2)
	{
		StartCoroutine(op.OpenKeyboardToText(pagineLoginGUIs[1].keyboardTexts[0], TypeText.EVERYTHING, "USERNAME".t(), 24, false, string.Empty));
	}

	/// <summary>
	/// Opens the password keyboard seeded with passwordLogin and raises the screen. The close
	/// handler removes itself after one call.
	/// </summary>
	private void HandleInserimentoPassword(ButtonBehaviour arg1, TouchSample arg2)
	{
		StartCoroutine(op.OpenKeyboardToText(pagineLoginGUIs[1].keyboardTexts[1], TypeText.EVERYTHING, "PASSWORD".t(), 24, true, passwordLogin));
		StartCoroutine(SpostaSu());
		op.KeyboardClosedEvent += HandleLoginPasswordKeyboardClosed;
	}

	/// <summary>
	/// The text argument is not read; passwordLogin is taken from op.insertedText.
	/// </summary>
	private void HandleLoginPasswordKeyboardClosed(string text)
	{
		StartCoroutine("SpostaGiu");
		op.KeyboardClosedEvent -= HandleLoginPasswordKeyboardClosed;
		passwordLogin = op.insertedText;
	}

	private void HandleInserimentoNomeUtentePagina3(ButtonBehaviour arg1, TouchSample arg2)
	{
		StartCoroutine(op.OpenKeyboardToText(pagineLoginGUIs[2].keyboardTexts[0], TypeText.EVERYTHING, "USERNAME".t(), 24, false, string.Empty));
	}

	/// <summary>
	/// Passes the current registrationPasswordSecure value and passwordInserita to the keyboard
	/// call, then waits for HandleKeyboardClosedEvent.
	/// </summary>
	private void HandleInserimentoPasswordPagina3(ButtonBehaviour arg1, TouchSample arg2)
	{
		StartCoroutine(SpostaSu());
		StartCoroutine(op.OpenKeyboardToText(pagineLoginGUIs[2].keyboardTexts[1], TypeText.EVERYTHING, "PASSWORD".t(), 24, registrationPasswordSecure, passwordInserita));
		op.KeyboardClosedEvent += HandleKeyboardClosedEvent;
	}

	private void HandleInserimentoPasswordPagina7(ButtonBehaviour arg1, TouchSample arg2)
	{
		StartCoroutine(SpostaSu());
		StartCoroutine(op.OpenKeyboardToText(pagineLoginGUIs[6].keyboardTexts[0], TypeText.EVERYTHING, "SETTINGS_ACCOUNT_CHANGE_PSW_HINT1".t(), 24, registrationPasswordSecure7, passwordInserita));
		op.KeyboardClosedEvent += HandleKeyboardClosedEvent;
	}

	/// <summary>
	/// Sends the password change for the current session. It keeps fmp disabled and the wait popup
	/// up until the reply.
	/// </summary>
	private void CambiaPassword(ButtonBehaviour arg1, TouchSample arg2)
	{
		GlobalManager.instance.fmp.enabled = false;
		op.ForceClose();
		FullScreenWaitPopupFactory.ShowFullScreenWaitPopup("LOADING_BASE".t());
		// Arguments are the session id, the new password from passwordInserita and the previously
		// stored password. On success the new one replaces PlayerPrefsManager.password.
		MMLib.instance.loginService.ChangePassword(GlobalManager.instance.sessionId, passwordInserita, PlayerPrefsManager.password, delegate
		{
			PlayerPrefsManager.password = passwordInserita;
			// Procedi is raised whether UpdateSections reports success or failure.
			BoughtSectionsManager.UpdateSections(delegate
			{
				this.Procedi();
			}, delegate
			{
				this.Procedi();
			});
		}, delegate
		{
			PopupConferma.initAcknowledgeAlert(transform, true, "GENERIC_ERROR".t(), -50f);
			FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
			GlobalManager.instance.fmp.enabled = true;
		});
	}

	/// <summary>
	/// Shared close handler for the password fields on pages 2 and 6; it stores the result in
	/// passwordInserita and removes itself.
	/// </summary>
	private void HandleKeyboardClosedEvent(string text)
	{
		StartCoroutine("SpostaGiu");
		op.KeyboardClosedEvent -= HandleKeyboardClosedEvent;
		passwordInserita = op.insertedText;
	}

	private void HandleInserimentoMailPagina3(ButtonBehaviour arg1, TouchSample arg2)
	{
		StartCoroutine(SpostaSu());
		StartCoroutine(op.OpenKeyboardToText(pagineLoginGUIs[2].keyboardTexts[2], TypeText.EVERYTHING, "EMAIL".t(), 36, false, string.Empty));
		op.KeyboardClosedEvent += delegate
		{
			StartCoroutine("SpostaGiu");
		};
	}

	/// <summary>
	/// Returns the screen to y 0 after 0.02 s unless SpostaSu ran meanwhile. Example: closing one
	/// field starts this at t=0 and tapping another starts SpostaSu, which clears the flag at
	/// t=0.01. At t=0.02 the screen then stays at y 297 instead of dropping and rising again.
	/// </summary>
	private IEnumerator SpostaGiu()
	{
		spostagiu = true;
		yield return new WaitForSeconds(0.02f);
		if (spostagiu)
		{
			transform.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// Waits 0.01 s, cancels any pending SpostaGiu through the flag and lifts the whole login
	/// screen by 297 units.
	/// </summary>
	private IEnumerator SpostaSu()
	{
		yield return new WaitForSeconds(0.01f);
		spostagiu = false;
		transform.localPosition = new Vector3(0f, 297f, 0f);
	}

	private void HandleInserimentoNomeUtentePagina4(ButtonBehaviour arg1, TouchSample arg2)
	{
		StartCoroutine(op.OpenKeyboardToText(pagineLoginGUIs[3].keyboardTexts[0], TypeText.EVERYTHING, "USERNAME".t(), 24, false, string.Empty));
	}

	private void BottoneFacebookHandler(ButtonBehaviour arg1, TouchSample arg2)
	{
		GlobalManager.instance.fmp.enabled = false;
		op.ForceClose();
		StartCoroutine(BottoneFacebookHandlerIterator(arg1, arg2));
	}

	/// <summary>
	/// Shows the wait popup and waits 0.75 s. Facebook login then starts only from the success
	/// callback of a prior Facebook logout.
	/// </summary>
	private IEnumerator BottoneFacebookHandlerIterator(ButtonBehaviour arg1, TouchSample arg2)
	{
		FullScreenWaitPopupFactory.ShowFullScreenWaitPopup("CONTROLLO_DATI".t());
		yield return new WaitForSeconds(0.75f);
		Debug.Log("inizio login using facebook");
		MMLib.instance.facebookClient.Logout(delegate
		{
			MMLib.instance.loginService.LoginUsingFacebook(new string[3] { "public_profile", "email", "user_friends" }, FacebookLoginSuccess, FacebookLoginFailed);
		}, null);
	}

	/// <summary>
	/// Reads the reply into FacebookLoginSuccessAnswerData and copies session, profile,
	/// achievements, credits, Facebook id and access token into GlobalManager. It saves the token
	/// and auto-login choice, initializes push, and then uploads the friend list before moving on.
	/// </summary>
	private void FacebookLoginSuccess(JObject jsonAnswer)
	{
		FacebookLoginSuccessAnswerData facebookSuccessAnswerData = JsonConvert.DeserializeObject<FacebookLoginSuccessAnswerData>(jsonAnswer.ToString());
		GlobalManager.instance.loginModality = LoginModality.Facebook;
		GlobalManager.instance.sessionId = facebookSuccessAnswerData.Success.SessionId;
		GlobalManager.instance.username = facebookSuccessAnswerData.Success.Username;
		GlobalManager.instance.myAccessToken = facebookSuccessAnswerData.Success.AccessToken;
		GlobalManager.instance.alc.sa = facebookSuccessAnswerData.Success.Achievements.ToList();
		GlobalManager.instance.myAvatarUrl = facebookSuccessAnswerData.Success.Avatar;
		GlobalManager.instance.crediti = facebookSuccessAnswerData.Success.Credits;
		GlobalManager.instance.facebookId = facebookSuccessAnswerData.Success.FacebookId;
		PlayerPrefsManager.accessToken = facebookSuccessAnswerData.Success.AccessToken;
		PlayerPrefsManager.autoLogin = true;
		PlayerPrefsManager.loginFacebook = true;
		PushSample.instance.Initialize();
		UpdateListaAmiciDiFacebook();
	}

	/// <summary>
	/// On success it marks the friends as updated and raises Procedi after UpdateSections, whatever
	/// that call reports. On failure it tries again after 2 s, with no retry limit here.
	/// </summary>
	private void UpdateListaAmiciDiFacebook()
	{
		MMLib.instance.loginService.UpdateListaAmiciDiFacebook(GlobalManager.instance.username, GlobalManager.instance.myAccessToken, delegate
		{
			PlayerPrefsManager.updatedFacebookFriends = true;
			BoughtSectionsManager.UpdateSections(delegate
			{
				this.Procedi();
			}, delegate
			{
				this.Procedi();
			});
		}, delegate
		{
			StartCoroutine(RiprovaUpdateListaAmiciDiFacebook());
		});
	}

	private IEnumerator RiprovaUpdateListaAmiciDiFacebook()
	{
		yield return new WaitForSeconds(2f);
		UpdateListaAmiciDiFacebook();
	}

	/// <summary>
	/// Stores every failure's code and message in the TestDb collection ERRORI_AMICO_UTENTE, then
	/// branches on the code. 608 leads to the username page to create an account, 611 reports the
	/// email in use, 9000 offers the store page, and 598, 599, 601 and 9999 show the no-connection
	/// message. Any other code only closes the wait popup.
	/// </summary>
	private void FacebookLoginFailed(int errorCode, string errorMessage)
	{
		PopupConferma pc = null;
		Debug.Log(errorCode + "-" + errorMessage);
		ErrorCodeAndMessage e = new ErrorCodeAndMessage();
		e.errorCode = errorCode;
		e.errorMessage = errorMessage;
		MMLib.instance.storageService.InsertJSONDocument("TestDb", "ERRORI_AMICO_UTENTE", JsonConvert.SerializeObject(e), new GenericCallBack());
		switch (errorCode)
		{
		case 598:
			pc = PopupConferma.initAlertPopup(transform, PopupConferma.PopupType.ACKNOWLEDGE_ALERT, -50f);
			pc.Text = "NO_INTERNET_CONNECTION".t();
			pc.si.ClickButtonEvent += delegate
			{
				Destroy(pc.gameObject);
			};
			// The wait popup is found by the PopupTuttoSchermo tag and destroyed before control
			// returns to the player.
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			GlobalManager.instance.fmp.enabled = true;
			break;
		case 599:
			pc = PopupConferma.initAlertPopup(transform, PopupConferma.PopupType.ACKNOWLEDGE_ALERT, -50f);
			pc.Text = "NO_INTERNET_CONNECTION".t();
			pc.si.ClickButtonEvent += delegate
			{
				Destroy(pc.gameObject);
			};
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			GlobalManager.instance.fmp.enabled = true;
			break;
		// fmp stays disabled here; GoToInserisciUsername re-enables it after its animation.
		case 608:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			StartCoroutine(GoToInserisciUsername());
			break;
		case 611:
			pc = PopupConferma.initAlertPopup(transform, PopupConferma.PopupType.ACKNOWLEDGE_ALERT, -50f);
			pc.Text = "EMAIL_GIA_IN_USO".t();
			pc.si.ClickButtonEvent += delegate
			{
				Destroy(pc.gameObject);
			};
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			GlobalManager.instance.fmp.enabled = true;
			break;
		case 601:
			pc = PopupConferma.initAlertPopup(transform, PopupConferma.PopupType.ACKNOWLEDGE_ALERT, -50f);
			pc.Text = "NO_INTERNET_CONNECTION".t();
			pc.si.ClickButtonEvent += delegate
			{
				Destroy(pc.gameObject);
			};
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			GlobalManager.instance.fmp.enabled = true;
			break;
		case 9000:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			PopupConferma.initAcknowledgeAlert(transform, "APP_OUTDATED".t(), true, delegate
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
			}, -50f, "APP_OUTDATED_CONFIRM_BUTTON".t());
			GlobalManager.instance.fmp.enabled = true;
			break;
		case 9999:
			pc = PopupConferma.initAlertPopup(transform, PopupConferma.PopupType.ACKNOWLEDGE_ALERT, -50f);
			pc.Text = "NO_INTERNET_CONNECTION".t();
			pc.si.ClickButtonEvent += delegate
			{
				Destroy(pc.gameObject);
			};
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			GlobalManager.instance.fmp.enabled = true;
			break;
		default:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			GlobalManager.instance.fmp.enabled = true;
			break;
		}
	}

	/// <summary>
	/// Slides page 3 in, removes the start page's content leaving only separators 0 and 1, shows
	/// the back button and wires it to BackToLoginFromInserisciUsername. The target is page 1's
	/// position minus 1000.
	/// </summary>
	private IEnumerator GoToInserisciUsername()
	{
		// toBeRemoved[0] is hidden during the slide and restored to full scale at the end.
		pagineLoginGUIs[0].toBeRemoved[0].transform.localScale = Vector3.zero;
		List<IEnumerator> enums = new List<IEnumerator>();
		enums.Add(pagineLoginGUIs[3].transform.MoveToLocalPosition(pagineLoginGUIs[1].transform.localPosition + Vector3.left * 1000f, 0.75f, new Interpolation(Interpolate.EaseInCubic)));
		enums.Add(RemovePage1(1, new bool[7] { true, true, false, false, false, false, false }));
		enums.Add(bottoneBack.transform.LocalScaleTo(Vector3.one, 0.3f, new Interpolation(Interpolate.EaseInCubic), 1f));
		yield return StartCoroutine(CoroutineUtils.RunParallel(this, enums));
		bottoneBack.GetComponent<ButtonTransformEffects>().Setup(Vector3.one);
		pagineLoginGUIs[0].transform.localPosition += Vector3.left * 1000f;
		foreach (GameObject go in pagineLoginGUIs[0].contenuti)
		{
			go.transform.localPosition += Vector3.right * 1000f;
		}
		pagineLoginGUIs[0].toBeRemoved[0].transform.localScale = Vector3.one;
		FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
		bottoneBack.GetComponent<ButtonBehaviour>().DeleteClickEvents();
		bottoneBack.GetComponent<ButtonBehaviour>().ClickButtonEvent += BackToLoginFromInserisciUsername;
		GlobalManager.instance.fmp.enabled = true;
	}

	private void BackToLoginFromInserisciUsername(ButtonBehaviour arg1, TouchSample arg2)
	{
		SoundEffectManager.instance.Play(Audio.ButtonBack, 1f);
		GlobalManager.instance.fmp.enabled = false;
		op.ForceClose();
		bottoneBack.GetComponent<ButtonBehaviour>().DeleteClickEvents();
		StartCoroutine(BackToLoginFromIndexPage(3));
	}

	/// <summary>
	/// Common return to the start page from page i. Page i moves to (1000, 0, 500), the start
	/// page's content slides back while separators 0 to 5 fade in, and the back button shrinks to
	/// zero. Every input on pages 1 to 3 then gets its localized placeholder and colorEmpty back,
	/// and all feedback texts are cleared.
	/// </summary>
	private IEnumerator BackToLoginFromIndexPage(int i)
	{
		pagineLoginGUIs[0].toBeRemoved[0].transform.localScale = Vector3.zero;
		List<IEnumerator> enums = new List<IEnumerator>();
		// An absolute target, so it works whatever offset page i had.
		enums.Add(pagineLoginGUIs[i].transform.MoveToLocalPosition(new Vector3(1000f, 0f, 500f), 0.5f, new Interpolation(Interpolate.EaseInCubic)));
		enums.Add(ShowPage1(1, new bool[7] { true, true, true, true, true, true, false }, 0.3f));
		enums.Add(bottoneBack.transform.LocalScaleTo(Vector3.zero, 0.3f, new Interpolation(Interpolate.EaseInCubic)));
		yield return StartCoroutine(CoroutineUtils.RunParallel(this, enums));
		bottoneBack.GetComponent<ButtonTransformEffects>().Setup(Vector3.zero);
		// The start page is put back at a fixed position, and only the x of each child is reset to
		// 0; y and z keep what the right shift left.
		pagineLoginGUIs[0].transform.localPosition = new Vector3(0f, 0f, 500f);
		foreach (GameObject go in pagineLoginGUIs[0].contenuti)
		{
			Vector3 temp = go.transform.localPosition + Vector3.right * 1000f;
			temp.x = 0f;
			go.transform.localPosition = temp;
		}
		pagineLoginGUIs[0].toBeRemoved[0].transform.localScale = Vector3.one;
		pagineLoginGUIs[1].keyboardTexts[0].text = "USERNAME".t();
		// colorEmpty is read from an OpenKeyboard component on this object via GetComponent, not
		// through the op field.
		pagineLoginGUIs[1].keyboardTexts[0].color = GetComponent<OpenKeyboard>().colorEmpty;
		pagineLoginGUIs[1].keyboardTexts[0].Commit();
		pagineLoginGUIs[1].keyboardTexts[1].text = "PASSWORD".t();
		pagineLoginGUIs[1].keyboardTexts[1].color = GetComponent<OpenKeyboard>().colorEmpty;
		pagineLoginGUIs[1].keyboardTexts[1].Commit();
		pagineLoginGUIs[2].keyboardTexts[0].text = "USERNAME".t();
		pagineLoginGUIs[2].keyboardTexts[0].color = GetComponent<OpenKeyboard>().colorEmpty;
		pagineLoginGUIs[2].keyboardTexts[0].Commit();
		pagineLoginGUIs[2].keyboardTexts[1].text = "PASSWORD".t();
		pagineLoginGUIs[2].keyboardTexts[1].color = GetComponent<OpenKeyboard>().colorEmpty;
		pagineLoginGUIs[2].keyboardTexts[1].Commit();
		pagineLoginGUIs[2].keyboardTexts[2].text = "EMAIL".t();
		pagineLoginGUIs[2].keyboardTexts[2].color = GetComponent<OpenKeyboard>().colorEmpty;
		pagineLoginGUIs[2].keyboardTexts[2].Commit();
		pagineLoginGUIs[3].keyboardTexts[0].text = "USERNAME".t();
		pagineLoginGUIs[3].keyboardTexts[0].color = GetComponent<OpenKeyboard>().colorEmpty;
		pagineLoginGUIs[3].keyboardTexts[0].Commit();
		// Pages without a feedbackText are skipped.
		for (int j = 0; j < pagineLoginGUIs.Length; j++)
		{
			if (pagineLoginGUIs[j].feedbackText != null)
			{
				pagineLoginGUIs[j].feedbackText.text = string.Empty;
				pagineLoginGUIs[j].feedbackText.Commit();
			}
		}
		GlobalManager.instance.fmp.enabled = true;
	}

	private void LoginCalnezaHandler(ButtonBehaviour arg1, TouchSample arg2)
	{
		GlobalManager.instance.fmp.enabled = false;
		op.ForceClose();
		StartCoroutine(LoginCalnezaHandlerIterator(arg1, arg2));
	}

	/// <summary>
	/// Slides page 1 in, removes start page content from index 1 with separators 0 to 2 and 5 kept,
	/// shows the back button and wires it to BackToFirstPageFromLoginCalneza.
	/// </summary>
	private IEnumerator LoginCalnezaHandlerIterator(ButtonBehaviour arg1, TouchSample arg2)
	{
		List<IEnumerator> enums = new List<IEnumerator>();
		enums.Add(pagineLoginGUIs[1].transform.MoveToLocalPosition(pagineLoginGUIs[1].transform.localPosition + Vector3.left * 1000f, 0.75f, new Interpolation(Interpolate.EaseInCubic)));
		enums.Add(RemovePage1(1, new bool[7] { true, true, true, false, false, true, false }));
		enums.Add(bottoneBack.transform.LocalScaleTo(Vector3.one, 0.3f, new Interpolation(Interpolate.EaseInCubic), 1f));
		yield return StartCoroutine(CoroutineUtils.RunParallel(this, enums));
		bottoneBack.GetComponent<ButtonTransformEffects>().Setup(Vector3.one);
		pagineLoginGUIs[0].transform.localPosition += Vector3.left * 1000f;
		foreach (GameObject go in pagineLoginGUIs[0].contenuti)
		{
			go.transform.localPosition += Vector3.right * 1000f;
		}
		pagineLoginGUIs[0].toBeRemoved[0].transform.localScale = Vector3.one;
		bottoneBack.GetComponent<ButtonBehaviour>().DeleteClickEvents();
		bottoneBack.GetComponent<ButtonBehaviour>().ClickButtonEvent += BackToFirstPageFromLoginCalneza;
		GlobalManager.instance.fmp.enabled = true;
	}

	private void RegistrazioneCalnezaHandler(ButtonBehaviour arg1, TouchSample arg2)
	{
		GlobalManager.instance.fmp.enabled = false;
		op.ForceClose();
		StartCoroutine(RegistrazioneCalnezaHandlerIterator(arg1, arg2));
	}

	/// <summary>
	/// Same pattern for registration: content is removed from index 2, separators 0 to 3 and 6 are
	/// kept, and back is wired to BackToFirstPageFromRegistrazioneCalneza.
	/// </summary>
	private IEnumerator RegistrazioneCalnezaHandlerIterator(ButtonBehaviour arg1, TouchSample arg2)
	{
		List<IEnumerator> enums = new List<IEnumerator>();
		enums.Add(pagineLoginGUIs[2].transform.MoveToLocalPosition(pagineLoginGUIs[2].transform.localPosition + Vector3.left * 1000f, 0.75f, new Interpolation(Interpolate.EaseInCubic)));
		enums.Add(RemovePage1(2, new bool[7] { true, true, true, true, false, false, true }));
		enums.Add(bottoneBack.transform.LocalScaleTo(Vector3.one, 0.3f, new Interpolation(Interpolate.EaseInCubic), 1f));
		yield return StartCoroutine(CoroutineUtils.RunParallel(this, enums));
		bottoneBack.GetComponent<ButtonTransformEffects>().Setup(Vector3.one);
		pagineLoginGUIs[0].transform.localPosition += Vector3.left * 1000f;
		foreach (GameObject go in pagineLoginGUIs[0].contenuti)
		{
			go.transform.localPosition += Vector3.right * 1000f;
		}
		pagineLoginGUIs[0].toBeRemoved[0].transform.localScale = Vector3.one;
		bottoneBack.GetComponent<ButtonBehaviour>().DeleteClickEvents();
		bottoneBack.GetComponent<ButtonBehaviour>().ClickButtonEvent += BackToFirstPageFromRegistrazioneCalneza;
		GlobalManager.instance.fmp.enabled = true;
	}

	private void ProcediOfflineHandler(ButtonBehaviour arg1, TouchSample arg2)
	{
		GlobalManager.instance.fmp.enabled = false;
		op.ForceClose();
		StartCoroutine(ProcediOfflineHandlerIterator(arg1, arg2));
	}

	/// <summary>
	/// Logs a Login event with value Offline, removes start page content from index 3 with every
	/// flagged separator faded out, then sets offline mode and raises Procedi if it has a
	/// subscriber.
	/// </summary>
	private IEnumerator ProcediOfflineHandlerIterator(ButtonBehaviour arg1, TouchSample arg2)
	{
		Dictionary<string, string> parametri = new Dictionary<string, string> { 
		{
			"value",
			"Offline"
		} };
		SpaceBoob.LogEvent("Login", parametri);
		yield return StartCoroutine(RemovePage1(3, new bool[6]));
		GlobalManager.instance.loginModality = LoginModality.Offline;
		if (this.Procedi != null)
		{
			this.Procedi();
		}
	}

	/// <summary>
	/// Steps run in sequence because each StartCoroutine is yielded: optional delay, start page
	/// content slides left from index, its toBeRemoved items are removed, then separators fade to
	/// sep.
	/// </summary>
	private IEnumerator RemovePage1(int index, bool[] sep, float delay = 0f)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		yield return StartCoroutine(pagineLoginGUIs[0].ContentToLeft(index, 0.2f, 0.08f, 0.4f));
		pagineLoginGUIs[0].RemoveToBeRemoved();
		yield return StartCoroutine(FadeSeparators(sep, 0.3f));
	}

	/// <summary>
	/// Same sequence as RemovePage1, applied to the login page (1).
	/// </summary>
	private IEnumerator RemovePage2(int index, bool[] sep, float delay = 0f)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		yield return StartCoroutine(pagineLoginGUIs[1].ContentToLeft(index, 0.2f, 0.08f, 0.4f));
		pagineLoginGUIs[1].RemoveToBeRemoved();
		yield return StartCoroutine(FadeSeparators(sep, 0.3f));
	}

	/// <summary>
	/// Reverse of RemovePage1: content slides right over 0.75 s and the toBeRemoved items are shown
	/// again before the separators fade.
	/// </summary>
	private IEnumerator ShowPage1(int index, bool[] sep, float delay = 0f)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		yield return StartCoroutine(pagineLoginGUIs[0].ContentToRight(0.75f));
		pagineLoginGUIs[0].ShowToBeRemoved();
		yield return StartCoroutine(FadeSeparators(sep, 0.3f));
	}

	/// <summary>
	/// Like the other back handlers, it plays the back sound and disables fmp. It clears the back
	/// button before the animation, so a second tap cannot start the transition twice.
	/// </summary>
	private void BackToFirstPageFromLoginCalneza(ButtonBehaviour arg1, TouchSample arg2)
	{
		SoundEffectManager.instance.Play(Audio.ButtonBack, 1f);
		GlobalManager.instance.fmp.enabled = false;
		op.ForceClose();
		bottoneBack.GetComponent<ButtonBehaviour>().DeleteClickEvents();
		StartCoroutine(BackToLoginFromIndexPage(1));
	}

	/// <summary>
	/// Public, and also called directly by HandleAccettaTOS after accepting the terms.
	/// </summary>
	public void BackToRegistrazioneFromInformativa(ButtonBehaviour arg1, TouchSample arg2)
	{
		SoundEffectManager.instance.Play(Audio.ButtonBack, 1f);
		GlobalManager.instance.fmp.enabled = false;
		op.ForceClose();
		bottoneBack.GetComponent<ButtonBehaviour>().DeleteClickEvents();
		StartCoroutine(BackToRegistrazioneFromInformativaIterator());
	}

	private void BackToFirstPageFromRegistrazioneCalneza(ButtonBehaviour arg1, TouchSample arg2)
	{
		SoundEffectManager.instance.Play(Audio.ButtonBack, 1f);
		GlobalManager.instance.fmp.enabled = false;
		op.ForceClose();
		bottoneBack.GetComponent<ButtonBehaviour>().DeleteClickEvents();
		StartCoroutine(BackToLoginFromIndexPage(2));
	}

	/// <summary>
	/// Builds one alpha tween per separator, from its current alpha to 1 or 0, and runs them all at
	/// once. If sep is shorter than separatori, the index exception is caught and logged, and that
	/// separator keeps its alpha; with six flags and seven separators, separator 6 is left
	/// unchanged.
	/// </summary>
	private IEnumerator FadeSeparators(bool[] sep, float duration, float delay = 0f)
	{
		List<IEnumerator> enums = new List<IEnumerator>();
		for (int i = 0; i < separatori.Length; i++)
		{
			try
			{
				if (sep[i])
				{
					enums.Add(separatori[i].LerpAlpha(duration, separatori[i].color.a, 1f, new Interpolation(Interpolate.EaseInCirc)));
				}
				else
				{
					enums.Add(separatori[i].LerpAlpha(duration, separatori[i].color.a, 0f, new Interpolation(Interpolate.EaseInCirc)));
				}
			}
			catch (Exception e)
			{
				Debug.Log(e.ToString());
			}
		}
		yield return StartCoroutine(CoroutineUtils.RunParallel(this, enums));
	}

	/// <summary>
	/// Reads the reply with the Facebook answer type. If ChangePassword is set, it stores session
	/// and profile, skips UpdateSections and opens the forced password page. Otherwise it goes
	/// through UpdateSections and raises Procedi on either outcome. No access token or Facebook id
	/// is stored on this path.
	/// </summary>
	private void OnSuccessCalnezaLogin(JObject obj)
	{
		FacebookLoginSuccessAnswerData data = JsonConvert.DeserializeObject<FacebookLoginSuccessAnswerData>(obj.ToString());
		if (data.Success.ChangePassword)
		{
			GlobalManager.instance.loginModality = LoginModality.Calneza;
			GlobalManager.instance.sessionId = data.Success.SessionId;
			GlobalManager.instance.username = data.Success.Username;
			GlobalManager.instance.alc.sa = data.Success.Achievements.ToList();
			GlobalManager.instance.myAvatarUrl = data.Success.Avatar;
			GlobalManager.instance.crediti = data.Success.Credits;
			PlayerPrefsManager.autoLogin = true;
			PlayerPrefsManager.loginFacebook = false;
			PushSample.instance.Initialize();
			StartCoroutine(VaiACambioPasswordForzato());
			return;
		}
		GlobalManager.instance.loginModality = LoginModality.Calneza;
		GlobalManager.instance.sessionId = data.Success.SessionId;
		GlobalManager.instance.username = data.Success.Username;
		GlobalManager.instance.alc.sa = data.Success.Achievements.ToList();
		GlobalManager.instance.myAvatarUrl = data.Success.Avatar;
		GlobalManager.instance.crediti = data.Success.Credits;
		PlayerPrefsManager.autoLogin = true;
		PlayerPrefsManager.loginFacebook = false;
		PushSample.instance.Initialize();
		BoughtSectionsManager.UpdateSections(delegate
		{
			this.Procedi();
		}, delegate
		{
			this.Procedi();
		});
	}

	/// <summary>
	/// Maps codes to messages: 0 and unknown codes give a generic error, 612 a non-alphanumeric
	/// username, 613, 2000 and 2608 an unknown username, and 2002 a wrong password. 9000 reports an
	/// outdated app with a store button, and 9999 no connection. Every branch closes the wait popup
	/// and re-enables fmp.
	/// </summary>
	private void OnFailureCalnezaLogin(int errorCode, string errorDescription)
	{
		switch (errorCode)
		{
		case 0:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			PopupConferma.initAcknowledgeAlert(transform, true, "GENERIC_ERROR".t(), -50f);
			GlobalManager.instance.fmp.enabled = true;
			break;
		case 612:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			PopupConferma.initAcknowledgeAlert(transform, true, "USERNAME_ALPHANUMERIC".t(), -50f);
			GlobalManager.instance.fmp.enabled = true;
			break;
		case 2000:
		case 613:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			PopupConferma.initAcknowledgeAlert(transform, true, "USERNAME_NOT_EXISTS".t(), -50f);
			GlobalManager.instance.fmp.enabled = true;
			break;
		case 2608:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			PopupConferma.initAcknowledgeAlert(transform, true, "USERNAME_NOT_EXISTS".t(), -50f);
			GlobalManager.instance.fmp.enabled = true;
			break;
		case 2002:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			PopupConferma.initAcknowledgeAlert(transform, true, "USERNAME_PASSWORD_MISMATCH".t(), -50f);
			GlobalManager.instance.fmp.enabled = true;
			break;
		case 9000:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			PopupConferma.initAcknowledgeAlert(transform, "APP_OUTDATED".t(), true, delegate
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
			}, -50f, "APP_OUTDATED_CONFIRM_BUTTON".t());
			GlobalManager.instance.fmp.enabled = true;
			break;
		case 9999:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			PopupConferma.initAcknowledgeAlert(transform, true, "NO_INTERNET_CONNECTION".t(), -50f);
			GlobalManager.instance.fmp.enabled = true;
			break;
		default:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			PopupConferma.initAcknowledgeAlert(transform, true, "GENERIC_ERROR".t(), -50f);
			GlobalManager.instance.fmp.enabled = true;
			break;
		}
		pagineLoginGUIs[1].feedbackText.Commit();
	}

	/// <summary>
	/// With a non-null reply it sets up the same state as FacebookLoginSuccess. A null reply only
	/// logs, leaving the wait popup and fmp as they were.
	/// </summary>
	private void CreateNewUserUsingFacebookSuccess(JObject obj)
	{
		if (obj != null)
		{
			Debug.Log("CREATE NEW USER USING FACEBOOK SUCCESS");
			FacebookLoginSuccessAnswerData data = JsonConvert.DeserializeObject<FacebookLoginSuccessAnswerData>(obj.ToString());
			GlobalManager.instance.loginModality = LoginModality.Facebook;
			GlobalManager.instance.sessionId = data.Success.SessionId;
			GlobalManager.instance.username = data.Success.Username;
			GlobalManager.instance.alc.sa = data.Success.Achievements.ToList();
			GlobalManager.instance.myAccessToken = data.Success.AccessToken;
			GlobalManager.instance.myAvatarUrl = data.Success.Avatar;
			GlobalManager.instance.crediti = data.Success.Credits;
			GlobalManager.instance.facebookId = data.Success.FacebookId;
			PlayerPrefsManager.accessToken = data.Success.AccessToken;
			PlayerPrefsManager.autoLogin = true;
			PlayerPrefsManager.loginFacebook = true;
			PushSample.instance.Initialize();
			UpdateListaAmiciDiFacebook();
		}
		else
		{
			Debug.Log("CREATE NEW USER USING FACEBOOK SUCCESS BUT JSON NULL");
		}
	}

	/// <summary>
	/// Logs and stores the error like FacebookLoginFailed, but with its own messages: 2001 username
	/// taken, 611 email in use, 612 non-alphanumeric, and 613 wrong username length. Unknown codes
	/// give a generic creation error.
	/// </summary>
	private void CreateNewUserUsingFacebookFailure(int errorCode, string errorDescription)
	{
		Debug.Log(errorCode + ":" + errorDescription);
		ErrorCodeAndMessage e = new ErrorCodeAndMessage();
		e.errorCode = errorCode;
		e.errorMessage = errorDescription;
		MMLib.instance.storageService.InsertJSONDocument("TestDb", "ERRORI_AMICO_UTENTE", JsonConvert.SerializeObject(e), new GenericCallBack());
		switch (errorCode)
		{
		case 2001:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			PopupConferma.initAcknowledgeAlert(transform, true, "USERNAME_ESISTE".t(), -50f);
			GlobalManager.instance.fmp.enabled = true;
			break;
		case 611:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			PopupConferma.initAcknowledgeAlert(transform, true, "EMAIL_GIA_IN_USO".t(), -50f);
			GlobalManager.instance.fmp.enabled = true;
			break;
		case 612:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			PopupConferma.initAcknowledgeAlert(transform, true, "USERNAME_ALPHANUMERIC".t(), -50f);
			GlobalManager.instance.fmp.enabled = true;
			break;
		case 613:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			PopupConferma.initAcknowledgeAlert(transform, true, "USERNAME_LUNGHEZZA_ERRATA".t(), -50f);
			GlobalManager.instance.fmp.enabled = true;
			break;
		case 9000:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			PopupConferma.initAcknowledgeAlert(transform, "APP_OUTDATED".t(), true, delegate
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
			}, -50f, "APP_OUTDATED_CONFIRM_BUTTON".t());
			GlobalManager.instance.fmp.enabled = true;
			break;
		case 9999:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			PopupConferma.initAcknowledgeAlert(transform, true, "NO_INTERNET_CONNECTION".t(), -50f);
			GlobalManager.instance.fmp.enabled = true;
			break;
		default:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			PopupConferma.initAcknowledgeAlert(transform, true, "GENERIC_CREATION_ERROR".t(), -50f);
			GlobalManager.instance.fmp.enabled = true;
			break;
		}
		pagineLoginGUIs[3].feedbackText.Commit();
	}

	/// <summary>
	/// Registration does not log the player in. It returns to the start page and reports that a
	/// confirmation mail was sent.
	/// </summary>
	private void OnSuccessCalnezaRegistration(JObject obj)
	{
		Debug.Log(obj.ToString());
		StartCoroutine(OnSuccessCalnezaRegistrationIterator());
	}

	private IEnumerator OnSuccessCalnezaRegistrationIterator()
	{
		// BackToLoginFromIndexPage re-enables fmp at its end, so the next line disables it again
		// until the popup's OK is pressed.
		yield return StartCoroutine(BackToLoginFromIndexPage(2));
		GlobalManager.instance.fmp.enabled = false;
		FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
		// Loads the PopupOk prefab from Resources on each success; the reference in
		// popupAvvisoSistema lets the OK delegate destroy it.
		popupAvvisoSistema = Instantiate(Resources.Load("Prefab/PopupOk")) as GameObject;
		PopupConferma pc = popupAvvisoSistema.GetComponent<PopupConferma>();
		pc.text.text = "MAIL_CONFERMA_INVIATA".t();
		pc.text.Commit();
		pc.si.ClickButtonEvent += delegate
		{
			Destroy(popupAvvisoSistema);
			GlobalManager.instance.fmp.enabled = true;
		};
		yield return StartCoroutine(pc.corpo.transform.Bounce());
	}

	/// <summary>
	/// Code 0 is shown as an invalid email here, not a generic error as in login. 600 and 2001 both
	/// mean the username exists, and 2005 that the email is in use.
	/// </summary>
	private void OnFailureCalnezaRegistration(int errorCode, string errorDesc)
	{
		Debug.Log(errorCode + ": " + errorDesc);
		switch (errorCode)
		{
		case 0:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			PopupConferma.initAcknowledgeAlert(transform, true, "MAIL_NON_VALIDA".t(), -50f);
			GlobalManager.instance.fmp.enabled = true;
			break;
		case 612:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			PopupConferma.initAcknowledgeAlert(transform, true, "USERNAME_ALPHANUMERIC".t(), -50f);
			GlobalManager.instance.fmp.enabled = true;
			break;
		case 613:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			PopupConferma.initAcknowledgeAlert(transform, true, "USERNAME_LUNGHEZZA_ERRATA".t(), -50f);
			GlobalManager.instance.fmp.enabled = true;
			break;
		case 600:
		case 2001:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			PopupConferma.initAcknowledgeAlert(transform, true, "USERNAME_ESISTE".t(), -50f);
			GlobalManager.instance.fmp.enabled = true;
			break;
		case 2005:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			PopupConferma.initAcknowledgeAlert(transform, true, "EMAIL_GIA_IN_USO".t(), -50f);
			GlobalManager.instance.fmp.enabled = true;
			break;
		case 9000:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			PopupConferma.initAcknowledgeAlert(transform, "APP_OUTDATED".t(), true, delegate
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
			}, -50f, "APP_OUTDATED_CONFIRM_BUTTON".t());
			GlobalManager.instance.fmp.enabled = true;
			break;
		default:
			Destroy(GameObject.FindGameObjectWithTag("PopupTuttoSchermo"));
			PopupConferma.initAcknowledgeAlert(transform, true, "GENERIC_CREATION_ERROR".t(), -50f);
			GlobalManager.instance.fmp.enabled = true;
			break;
		}
		pagineLoginGUIs[2].feedbackText.Commit();
	}
}
