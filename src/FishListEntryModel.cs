/// <summary>
/// Data record that links one fish to one fish list, with a count range and boid settings. Fish and
/// fishList look up their ids in the shared Model on every access.
/// </summary>
public class FishListEntryModel
{
    public int id;
    
    public FishModel Fish
    {
        get
        {
            return Singleton<Model>.Get.fishes[fishId];
        }
    }

    public int fishListId;

    public FishListModel fishList
    {
        get
        {
            return Singleton<Model>.Get.fishLists[fishListId];
        }
    }

    public int fishId;

    public int minNumber;

    public int maxNumber;

    public bool boidsEnabled;
    public int boidID;
    public int boidTarget;
    public float boidWeight;
}
