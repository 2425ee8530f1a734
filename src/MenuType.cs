/// <summary>
/// Menu identifiers: the main menu is 0 and the upgrade menu is 1.
/// </summary>
public enum MenuType{
    MainMenu = 0,
    UpgradeMenu = 1
}
