/// <summary>
/// An element of the WindowManager stack.
/// </summary>
public interface IWindowStackElement
{
    bool Visible { get; set; }
    bool IsFullScreen { get; }
    bool HasBlend { get; }
    bool UpdateWhenFrozen { get; }

    void Freeze();
    void Unfreeze();
    void Finish();
    void Update();
    void AddCloseAnimationListener();
}
