/*
 * Shows or hides the target-fish objective. The overload that takes a fish shows the objective and
 * loads the fish icon asynchronously from the current room's asset bundle.
 */
using AssetBundles;
using UnityEngine;
using UnityEngine.UI;

public class ObjectivePanel : MonoBehaviour
{
    public GameObject targetFishObjective;
    public Image targetFishIcon;
    public Image targetFishBigIcon;

    public void Fill()
    {
        targetFishObjective.SetActive(false);
    }

    public void Fill(FishModel fishModel)
    {
        targetFishObjective.SetActive(true);
        // Both icons keep their previous sprite until this callback delivers the loaded one.
        AssetBundleManager.GetAsset<Sprite>(Singleton<Minigame>.Get.roomModel.assetsBundle, fishModel.icon, sprite =>
        {
            targetFishIcon.sprite = sprite;
            targetFishBigIcon.sprite = sprite;
        });
    }
}
