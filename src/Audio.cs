/// <summary>
/// Indexes SoundEffectManager.audioClips, so the order must match that array.
/// </summary>
public enum Audio {
	Button,
	ButtonBack,
	ButtonGame1,
	ChainCharge1,
	ChainCharge2,
	ChainCharge3,
	Bonus,
	Wrong1,
	GameOver,
	PreCount1,
	PreCount2,
	TimeOut,
	AwardAchievement,
	duePerAttack,
	duePerOk,
	duePerRelease,
	duePerSustain,
	freeze,
	freezeCount,
	freezePath
}
