/// <summary>
/// Weighted fish list tied to a room, which is looked up in the shared Model.
/// </summary>
public class FishListModel
{
    public int id;

    public float probabilityWeight;

    public int roomId;

    public RoomModel Room
    {
        get
        {
            return Singleton<Model>.Get.rooms[roomId];
        }
    }
}
