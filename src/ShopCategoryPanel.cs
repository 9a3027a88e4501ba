using System.Collections.Generic;
using UnityEngine;

//Class for managing shop panels, for example powerplay shop.
public abstract class ShopCategoryPanel : MonoBehaviour
{
    protected List<ShopIcon> shopIcons = new List<ShopIcon>();
    public GameObject iconPrefab;
    public Transform iconsContainer;

    /// <summary>
    /// Refreshes each tile in place; override it when tiles must be rebuilt.
    /// </summary>
    public virtual void Refresh()
    {
        foreach (var shopIcon in shopIcons)
        {
            shopIcon.Refresh();
        }
    }

    /// <summary>
    /// Builds the panel's tiles; call it once, because it only appends.
    /// </summary>
    public abstract void Init();
}
