using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// Gear screen connector.
/// </summary>
public class GearScreenConnector : MonoBehaviour
{
	/// <summary>
	/// The scroll.
	/// </summary>
	public ScrollRect scroll;

	/// <summary>
	/// The presets buttons content.
	/// </summary>
	[Header("Presets")]
	public GameObject presetsButtonsContent;

	/// <summary>
	/// The select preset buttons.
	/// </summary>
	public SelectPresetButton[] selectPresetButtons;

	/// <summary>
	/// The gear camera.
	/// </summary>
	public Camera gearCamera;

	/// <summary>
	/// The gear parent
	/// </summary>
	public GameObject gear1Parent;

	/// <summary>
	/// Used by the local loading path only, for the separately spawned third piece.
	/// </summary>
	public GameObject gear3Parent;

	/// <summary>
	/// The layer given to the gear.
	/// </summary>
	public string gearLayer;

	/// <summary>
	/// The gear image.
	/// </summary>
	public RectTransform gearImage;

	/// <summary>
	/// The stats.
	/// </summary>
	[Header("Stats")]
	public GearStatsPanel gear1Stats;

	public GearStatsPanel gear2Stats;

	public GearStatsPanel gear3Stats;

	/// <summary>
	/// The tab buttons.
	/// </summary>
	[Header("Tabs")]
	public Button[] tabButtons;

	/// <summary>
	/// The tabs.
	/// </summary>
	public GameObject[] tabs;

	/// <summary>
	/// Tab indices must match tabButtons: 0 to 2 are the single gear kinds and 3 is all gear.
	/// </summary>
	public GameObject gearCategoryPrefab;

	/// <summary>
	/// The image of the tab button that is currently selected
	/// </summary>
	public Sprite selectedTabImage;

	/// <summary>
	/// The image of the tab button that isn't currently selected
	/// </summary>
	public Sprite unselectedTabImage;
}
