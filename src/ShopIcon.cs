using UnityEngine;

//Class for managing shop icons, for example after clicking this icon, a window with hard/soft currency confirmation will appear.
public abstract class ShopIcon : MonoBehaviour
{
    protected abstract void OnIconClick();
    protected abstract void Fill();
    /// <summary>
    /// Updates shown state after shop data changes; may do nothing for static tiles.
    /// </summary>
    public abstract void Refresh();
}
