/// <summary>
/// Two game modes: Evolution has value 0 and Survival has value 1.
/// </summary>
public enum GameType{
    Evolution = 0,
    Survival = 1
}
