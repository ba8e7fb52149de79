using UnityEngine;
using Views;

/// <summary>
/// Scene 0, the first scene of the game, as its scene file would hold it: GlobalManager with its
/// fields, the game's Time, SoundEffectManager, SpaceBoob, PushSample, PollingNotifiche, the input
/// camera and FingerManagerPrecedence. Application.LoadLevel(0) builds it again.
/// </summary>
public static class Scene0
{
	public static void Build()
	{
		ViewKit.Add<Time>("Time", null);
		ViewKit.Add<SpaceBoob>("SpaceBoob", null);
		ViewKit.Add<PushSample>("PushSample", null);
		ViewKit.Add<PollingNotifiche>("PollingNotifiche", null);

		var sem = ViewKit.Add<SoundEffectManager>("SoundEffectManager", null);
		sem.audioSourcePrefab = ViewKit.Prefab("Prefab/AudioSource");
		sem.audioClips = new AudioClip[System.Enum.GetValues(typeof(Audio)).Length];
		for (int i = 0; i < sem.audioClips.Length; i++)
			sem.audioClips[i] = Resources.Load("Sounds/" + (Audio)i, typeof(AudioClip)) as AudioClip;
		sem.audioTheme = sem.gameObject.AddComponent<AudioSource>();

		var camera = ViewKit.InputCamera("MainCamera", null, 0, 0, 0);
		camera.gameObject.tag = "MainCamera";
		var fmp = ViewKit.Add<FingerManagerPrecedence>("FingerManagerPrecedence", null);
		fmp.fingerManagerPrecedence.Add(camera);
		fmp.nonBlockingFilter = new GameObject[0];

		var gm = ViewKit.Node("GlobalManager", null).AddComponent<GlobalManager>();
		gm.fmp = fmp;
		gm.alc = gm.gameObject.AddComponent<AchievementLogicController>();
		gm.buildNumber = ViewKit.Prefab("Prefab/BuildNumber");
		gm.loginPrefab = ViewKit.Prefab("Prefab/Login");
		gm.LoadingSplashPrefab = ViewKit.Prefab("Prefab/LoadingSplash");
		gm.mainMenuPrefab = ViewKit.Prefab("Prefab/MenuPrincipale");
		gm.loading = ViewKit.Node("Loading", null);
	}
}
