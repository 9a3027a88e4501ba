/*
 * Inspector-assigned shop layout: category panels, the two currency sections used as snap targets,
 * and the scroll rect with its content.
 */
using Com.Dorvoro.Roommultiplayer.Messages;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


    public class ShopScreenConnector : MonoBehaviour
    {
    public List<ShopCategoryPanel> categoryPanels;

    public RectTransform hardCurrencyRect;
    public RectTransform softCurrencyRect;
    public RectTransform scrollContent;
    public RectTransform scrollRect;
}
