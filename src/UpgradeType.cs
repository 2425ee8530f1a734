/// <summary>
/// Ten upgrade kinds: four powers, shield, bomb count, life, life count, defense, attack.
/// </summary>
public enum UpgradeType{
    NbBomb,
    Power_Arc,
    Shield,
    Power_BigLaser,
    Life,
    Defense,
    Power_Missile,
    Power_Fire,
    NbLife,
    Attack
}
