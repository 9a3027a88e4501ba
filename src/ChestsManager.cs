/*
 * Keeps the client's copy of chest state from server ChestsResponse messages and sends open, buy
 * and refresh messages through ConnectionHandler. Countdowns the server sends in seconds are
 * turned into absolute Time.realtimeSinceStartup values, so later checks compare against the same
 * clock. Init must run before Update or the chest lookups, since it sets the star target, applies
 * the first response and registers OnChestsResponse for later ones. Update runs each frame: it
 * marks finished duel chests as opened and asks for a refresh once a tracked time passes, and
 * sendChestReq keeps only one request pending.
 */
using System.Collections.Generic;
using Com.Dorvoro.Mango.Pvp.Messages;
using System;
using System.Linq;
using UnityEngine;
public class ChestsManager : Singleton<ChestsManager>
{
	public List<Chest> duelChests;
	/// <summary>
	/// Absolute realtimeSinceStartup value at which the opening duel chest finishes; null when the
	/// server sent zero seconds, and the next*Time fields below follow the same rule.
	/// </summary>
	public float? duelChestOpenTime; //in seconds
	public List<Chest> freeChests;
	public float? nextFreeChestTime;
	public List<Chest> adChests;
	public float? nextAdChestTime;
	public List<Chest> roundChests;
	public float? nextRoundChestTime;
	/// <summary>
	/// True while a ChestsRequest is pending; any arriving ChestsResponse clears it.
	/// </summary>
	public bool sendChestReq=false;
	public int roundChestStars = 0;
	public int roundChestStarsMax;

	public bool IsAnotherChestOpening(int duelChestIndex){
		Chest chest = duelChests[duelChestIndex];
		// True only while a duel timer is still running and the chest at this index exists but is
		// neither opening nor opened, so some other chest holds the timer; an index outside
		// duelChests throws.
		return (duelChestOpenTime != null && (duelChestOpenTime.Value - Time.realtimeSinceStartup) > 0f && chest != null && !chest.IsOpening && !chest.IsOpened);
	}
	public bool RoundChestReady
	{
		get { 
			return this.roundChestStars >= this.roundChestStarsMax;	
		}
	}
	public void InstantChestOpen(int duelChestIndex){
		ChestInstantOpen msg = new ChestInstantOpen();
		// Sends the chosen index only when another chest holds the timer; otherwise -1 is sent.
		if(IsAnotherChestOpening(duelChestIndex))
			msg.Index = duelChestIndex;
		else
			msg.Index = -1;
		ConnectionHandler.Get.SendNotification (msg, true);
	}
	public int GetDuelChestInstantOpenPrice(){
		if (duelChestOpenTime != null) {
			foreach (Chest chest in duelChests) {
				//chest was found that is opening
				if (chest != null && chest.IsOpening) {
					ChestModel currentChestModel = Model.Get.chests [chest.Id];
					int price = currentChestModel.instantOpenPrice;
					// The price scales with the share of open time still left and is rounded up:
					// price 60, openTimeSeconds 600 and 150 seconds left give 0.25 * 60 = 15.
					float percentDone = (duelChestOpenTime.Value - Time.realtimeSinceStartup) / currentChestModel.openTimeSeconds;
					return Mathf.CeilToInt (percentDone * price);
				}
			}
		}
		return 0;
	}
	public void Init(ChestsResponse msg ){
		// Read before the first response is applied, so RoundChestReady compares against the
		// configured target.
		roundChestStarsMax = Model.Get.requiredRoundWinsForChest;
		sendChestReq = true;
		OnChestsResponse (msg);
		sendChestReq = false;
		ConnectionHandler.Get.RegisterResponseCallback<ChestsResponse>(OnChestsResponse, this);
	}
	public ChestModel GetFreeChestModel(){
		int fishery = UnlocksManager.Get.currentFisheryId;
		// First throws InvalidOperationException if the current fishery has no chest of type 4;
		// OpenChest treats type 4 as free and type 5 as round.
		return Model.Get.chests.Values.First (e => (e.fishery == fishery && e.type == 4));
	}
	public ChestModel GetRoundChestModel(){
		int fishery = UnlocksManager.Get.currentFisheryId;
		return Model.Get.chests.Values.First (e => e.fishery == fishery && e.type == 5);
	}
	public void OpenChest(Chest chest)
	{
		ChestModel chestModel = Model.Get.chests [chest.Id];
		switch (chestModel.type) {
		case 4: // free chest
			// An ad chest is opened only when no free chests remain and at least one ad chest
			// exists.
			if (this.freeChests.Count == 0 && this.adChests.Count > 0) {
				ConnectionHandler.Get.SendNotification (new AdChestOpen (), true);
			}
			else {
				ConnectionHandler.Get.SendNotification (new FreeChestOpen (), true);
			}
			break;
		case 5: //round chest
			ConnectionHandler.Get.SendNotification(new RoundChestOpen(), true);
			break;
		default: // duel chest
			DuelChestOpen msg = new DuelChestOpen();
			// IndexOf gives -1 when the chest is not in duelChests.
			msg.Index = duelChests.IndexOf(chest);
			ConnectionHandler.Get.SendNotification(msg, true);
			break;
		}
	}
	public void OpenAdChest(){
		ConnectionHandler.Get.SendNotification (new AdChestOpen (), true);
	}
	public void BuyChest(Chest chest)
	{
		ChestModel chestModel = Model.Get.chests [chest.Id];
		BuyShopChest msg = new BuyShopChest();
		msg.Id = chest.Id;
		ConnectionHandler.Get.SendNotification(msg, true);
	}

	void OnChestsResponse(ChestsResponse msg)
	{
		roundChestStars = msg.WonRoundsNumber;
		sendChestReq = false;
		// Zero seconds means no timer and is stored as null; 30 seconds received at realtime 100
		// is stored as 130.
		duelChestOpenTime = msg.SecondsToDuelChestOpen == 0 ? null : (float?) (Time.realtimeSinceStartup + msg.SecondsToDuelChestOpen);
		nextFreeChestTime = msg.SecondsToNextFreeChest ==0 ? null : (float?) (Time.realtimeSinceStartup + msg.SecondsToNextFreeChest);
		nextAdChestTime = msg.SecondsToNextAdChest == 0 ? null : (float?)(Time.realtimeSinceStartup + msg.SecondsToNextAdChest);
		nextRoundChestTime = msg.SecondsToNextRoundChest == 0 ? null : (float?)(Time.realtimeSinceStartup + msg.SecondsToNextRoundChest);

		// The lists are replaced whole, so Chest references taken from earlier responses no longer
		// sit in them.
		duelChests = msg.DuelChests.ToList();
		freeChests = msg.FreeChests.ToList();
		roundChests = msg.RoundChests.ToList();
		adChests = msg.AdChests.ToList();

		// Duel slots with no items become null, which is why callers check each entry for null.
		for (int i = 0; i<duelChests.Count; i++){
			if(duelChests[i].Items.Count == 0){
				duelChests[i] = null;
			}
		}
	}
	public void ChestsUpdate()
	{
		// Returns early while a request is pending, so the per-frame calls from Update send at
		// most one request.
		if (sendChestReq) {
			return;
		}

		sendChestReq = true;
		ConnectionHandler.Get.SendRequest<ChestsResponse>(new ChestsRequest());
	}

	bool NeedsRefresh(float? timeToChange){
		// True only once a set time has passed; a null time never asks for a refresh.
		return (timeToChange != null && (timeToChange.Value - Time.realtimeSinceStartup) < 0);
	}
	public void Update () {
		if (this.duelChests == null) return;
		foreach(Chest chest in this.duelChests){
			// An opening chest with no known end time asks the server for fresh state.
			if( chest!= null && chest.IsOpening && duelChestOpenTime == null) {
				ChestsUpdate();	
			}
			// A chest counts as opened once less than one second remains, without waiting for the
			// server.
			if( chest != null && chest.IsOpening && duelChestOpenTime!=null && (duelChestOpenTime.Value - Time.realtimeSinceStartup) < 1f) {
				chest.IsOpened = true;
				chest.IsOpening = false;
			}
		}
		if(NeedsRefresh(nextRoundChestTime) || NeedsRefresh(nextFreeChestTime) || NeedsRefresh(duelChestOpenTime)){
			ChestsUpdate();
		}
	}
}
