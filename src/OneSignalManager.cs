/*
 * Sets up OneSignal push notifications and passes their data on to game code. Awake keeps the
 * first instance and destroys the GameObject of any later one. It then registers the opened and
 * received handlers, hides notifications while the app is in focus and clears the tray; resuming
 * the app clears the tray again. Opening a notification that carries an offer group id hands that
 * id to OfferPackManager. SendId forwards the device's OneSignal id to the server through
 * ConnectionHandler.
 */
using UnityEngine;
using Com.Dorvoro.Mango.Pvp.Messages;

public class OneSignalManager : MonoBehaviour
{

    public static OneSignalManager instance;

    private string appId = "ONESIGNAL_APP_ID";

    private void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;

            OneSignal.StartInit(appId)
            .HandleNotificationOpened(HandleNotificationOpened)
            .HandleNotificationReceived(HandleNotificationReceived)
            .EndInit();
            OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.None;

            OneSignal.ClearOneSignalNotifications();
        }
    }

    private static void HandleNotificationOpened(OSNotificationOpenedResult result) 
    {
        var additionalData = result.notification.payload.additionalData;
        if (additionalData != null && additionalData.ContainsKey("offer_group_id"))
        {
            // The id must arrive as a string holding an integer, or the cast or int.Parse throws.
            var tempOfferGroupId = (string)additionalData["offer_group_id"];
            Singleton<OfferPackManager>.Get.tappedOfferGroupId = int.Parse(tempOfferGroupId);
        }
    }

    private static void HandleNotificationReceived(OSNotification notification)
    {
    }

    public void SendId()
    {
        Debug.LogError("Will try to get ONESIGNAL id...");
        OneSignal.IdsAvailable((oneSignalId, pushToken) =>
        {
            Debug.LogError("ONESIGNAL id rerieved.");
            // Only a non-null, non-empty id is sent.
            if (oneSignalId != string.Empty && oneSignalId != null)
            {
                Debug.LogError("ONESIGNAL id rerieved without errors!!!");
                ConnectionHandler.Get.SendNotification(new OneSignalId { Id = oneSignalId }, true);
            }
        });
    }

    void OnApplicationPause(bool pause)
    {
        if (pause == false)
        {
            OneSignal.ClearOneSignalNotifications();
        }
    }

    void Update()
    {
    }
}
