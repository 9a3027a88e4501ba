/// <summary>
/// A screen of the main screen window, shown and hidden through IsVisible.
/// </summary>
public interface IMainScreenElement
{
    bool IsVisible { set; }
}
