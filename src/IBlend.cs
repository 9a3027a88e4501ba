/// <summary>
/// The backdrop that WindowManager shows behind popups.
/// </summary>
public interface IBlend
{
    void Set(bool value);
    void SetActivePop(bool value);
    void SetSortLayer();
}
