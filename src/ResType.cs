/// <summary>
/// Three screen resolution tiers, numbered 0 to 2 from smallest to largest.
/// </summary>
public enum ResType{
    Res_320x480 = 0,
    Res_480x720 = 1,
    Res_640x960 = 2
}
