/// <summary>
/// Enumerates achievement kinds: finishing each difficulty, unlocking survival, tiered star, score
/// and enemy goals, upgrades, play time.
/// </summary>
public enum AchievementType
{
    FinishEasy,
    FinishMedium,
    FinishHard,
    UnlockSurvival,
    CollectStars1,
    CollectStars2,
    CollectStars3,
    CollectStars4,
    GetTotalScore1,
    GetTotalScore2,
    GetTotalScore3,
    GetTotalScore4,
    DestroyEnemy1,
	DestroyEnemy2,
	DestroyEnemy3,
    DestroyEnemy4,
    UpgradeMax,
    TimePlayed,
    AllSuccess,
}
