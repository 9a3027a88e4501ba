/// <summary>
/// The screens of the main screen window; None_Bg shows no screen but keeps the background.
/// </summary>
public enum ViewType
{
    None,
    None_Bg,
    Home,
    Room,
    Gear,
    Shop,
    Ranking,
    Collection,
}
