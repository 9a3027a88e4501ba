using UnityEngine.UI;

/// <summary>
/// The image of a progress bar, whose sprite changes at the maximum level.
/// </summary>
public class MangoProgressBar : Image
{
}
