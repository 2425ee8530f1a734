/// <summary>
/// Ad formats, numbered from one, so zero matches no member.
/// </summary>
public enum AdType
{
    BANNER = 1,
	SQUARE = 2,
    LEADERBOARD = 3,
    LARGEBANNER = 4
}
