using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Home screen connector.
/// </summary>
public class HomeScreenConnector : MonoBehaviour
{
	/// <summary>
	/// The play button.
	/// </summary>
	public InjectPrefab duelButton;

	/// <summary>
	/// Hidden when the leagues feature is off.
	/// </summary>
	public Button rankingButton;

	/// <summary>
	/// Hidden when online news is off.
	/// </summary>
	public Button newsButton;

	/// <summary>
	/// The league arrow bg
	/// </summary>
	public Image leagueArrow;

	/// <summary>
	/// The arrow and bg down
	/// </summary>
	[Header("League arrows")]
	public Sprite arrowDown;

	/// <summary>
	/// The arrow and bg up
	/// </summary>
	public Sprite arrowUp;
}
