/// <summary>
/// Sound cue identifiers: effects, button clicks, and two music tracks.
/// </summary>
public enum SoundType{
    Btn,
    Explosion,
    Bonus,
    Star,
    Music,
    Warning,
    Win,
    MusicBoss,
    Lose
}
