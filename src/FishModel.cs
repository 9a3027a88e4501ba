/// <summary>
/// Data record for one fish. FishBehaviourModel scans every behaviour on each call and returns the
/// first one whose fish id matches, or null if none does.
/// </summary>
public class FishModel
{
    public int id;
    
    public string name;
    
    public string prefab;
    
    public FishBehaviourModel FishBehaviourModel
    {
        get
        {
            foreach (FishBehaviourModel fish in Singleton<Model>.Get.fishBehaviours.Values)
            {
                if (fish.FishModel.id == id)
                {
                    return fish;
                }
            }

            return null;
        }
    }

    public string icon;

    public float targetHelperPosition;
}
