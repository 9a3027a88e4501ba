/*
 * Builds one RoomView per room model, ordered by absolute room id, inside a snapping scroll. When
 * the view is shown it centres that scroll on a start room and refreshes every room, and
 * ShowRoomUnlockAnimation centres on the current fishery's room and plays its unlock animation.
 * Both paths re-init the scaling animation after the scroll.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RoomSelectionView : ViewBase<RoomSelectionConnector>, IMainScreenElement
{
    public List<RoomView> rooms = new List<RoomView>();

    public RoomSelectionView(Transform parent) : base("Gui/RoomSelection/RoomSelectionWindow", parent, ESortLayer.MAIN)
    {
        Start();
    }

    public bool IsVisible
    {
        set
        {
            if (value)
            {
                int currentRoomId = GetStartRoomIndex();
                connector.scroll.Init(currentRoomId, rooms.Count);
                connector.roomScalingAnim.Init();
                foreach(RoomView roomView in rooms)
                {
                    roomView.Refresh();
                }
            }
            Visible = value;
        }
    }

    /// <summary>
    /// The start room is the highest room id not above the current fishery id whose entry fee the
    /// player can afford, falling back to room 1. The method returns that room's index in rooms.
    /// </summary>
    private int GetStartRoomIndex()
    {
        return rooms.FindIndex(r => 
                               {
                                   RoomView currentRoom = rooms.OrderByDescending(room => room.roomID)
                                                               .FirstOrDefault(room => room.roomID <= UnlocksManager.Get.currentFisheryId && Player.Get.HasEnoughSC(Model.Get.GetRoomModel(room.roomID).entryFee));
                                   if (currentRoom == null)
                                   {
                                       currentRoom = rooms.First(room => room.roomID == 1);
                                   }
                                   return r == currentRoom;
                               });
    }

    public void Start()
    {
        Visible = false;
        rooms.Clear();
        List<int> roomIds = new List<int>(Model.Get.rooms.Keys);
        // Orders by absolute id, so ids 3, -1 and 2 become -1, 2, 3.
        roomIds.Sort((a, b) => Mathf.Abs(a).CompareTo(Mathf.Abs(b)));
        foreach (int roomId in roomIds)
        {
            rooms.Add(new RoomView(connector.scrollContent, roomId));
        }

        int currentRoomId = GetStartRoomIndex();

        connector.scroll.Init(currentRoomId, rooms.Count);
        connector.roomScalingAnim.Init();
    }

    public void ShowRoomUnlockAnimation()
    {
        // Centres the scroll on the room matching the current fishery id before playing that
        // room's animation.
        int roomIndex = rooms.FindIndex(r => r.roomID == UnlocksManager.Get.currentFisheryId);
        connector.scroll.Init(roomIndex, rooms.Count);
        connector.roomScalingAnim.Init();
        rooms[roomIndex].ShowRoomUnlockAnimation();
    }
}
