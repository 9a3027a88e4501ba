using System.Collections;
using UnityEngine;

/// <summary>
/// A window on the WindowManager stack. Finish hides it at once; OnFinish and Dispose run at the
/// end of the frame, after WindowManager.Pop has taken the window off the stack, so OnFinish may
/// push another window.
/// </summary>
public abstract class AWindow<T> : ViewBase<T>, IWindowStackElement, System.IDisposable where T : MonoBehaviour
{
    protected bool isFullScreen = true;
    protected bool hasBlend = true;
    protected bool updateWhenFrozen = false;

    MonoBehaviour closeRunner;
    bool silentClose;

    public AWindow(string prefabPath, ESortLayer sortLayer) : base(prefabPath, sortLayer)
    {
    }

    public bool IsFullScreen
    {
        get { return isFullScreen; }
    }

    /// <summary>
    /// Only a window that does not fill the screen shows the blend behind it.
    /// </summary>
    public bool HasBlend
    {
        get { return hasBlend && !isFullScreen; }
    }

    public bool UpdateWhenFrozen
    {
        get { return updateWhenFrozen; }
    }

    public void Freeze()
    {
        OnFreeze();
    }

    public void Unfreeze()
    {
        OnUnfreeze();
    }

    /// <summary>
    /// The window's close runs on the canvas that holds it, which stays active when the window is
    /// hidden.
    /// </summary>
    public void AddCloseAnimationListener()
    {
        closeRunner = Object.FindObjectOfType<MainCanvas>();
    }

    public void Finish()
    {
        Visible = false;
        if (silentClose)
        {
            OnFinish();
            Dispose();
            return;
        }
        closeRunner.StartCoroutine(CloseAnimation());
    }

    /// <summary>
    /// The next Finish ends the window at once, without waiting for the close.
    /// </summary>
    protected void SetSilentClose()
    {
        silentClose = true;
    }

    IEnumerator CloseAnimation()
    {
        yield return new WaitForEndOfFrame();
        OnFinish();
        Dispose();
    }

    public abstract void Update();

    public abstract void OnFreeze();

    public abstract void OnUnfreeze();

    public abstract void OnFinish();

    protected static TObject FindObjectOfType<TObject>() where TObject : Object
    {
        return Object.FindObjectOfType<TObject>();
    }

    protected static TObject Instantiate<TObject>(TObject original, Transform parent, bool worldPositionStays) where TObject : Object
    {
        return Object.Instantiate(original, parent, worldPositionStays);
    }
}
