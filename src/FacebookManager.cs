/*
 * Wraps the Facebook SDK in one scene object. Awake stores the static instance and starts SDK
 * initialization, and its completion reads the current access token and raises `initialized`.
 * ConnectWithFacebook logs in through the SDK if needed, then sends a ConnectWithFacebookRequest
 * with the user id through ConnectionHandler and calls the caller's callback when the reply
 * arrives. Avatars come from Graph API picture requests and are cached as sprites per requested
 * id, "me" included; logging out drops the "me" entry so the next user's picture is fetched fresh.
 * The purchase helpers forward price and item details to SDK app-event logging.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using Com.Dorvoro.Roommultiplayer.Messages;

public class FacebookManager : MonoBehaviour
{
    /// <summary>
    /// Raised from OnInitialized only when the SDK reports it is initialized; if the SDK was
    /// already initialized, this fires inside Awake, before other objects can subscribe, and
    /// calling Init again raises it again.
    /// </summary>
    public event Action initialized;

    /// <summary>
    /// Holds whichever FacebookManager ran Awake most recently; it is null before any has woken up.
    /// </summary>
    public static FacebookManager Get { get { return instance; } }


    // members

    private AccessToken accessToken;

    // instance
    private static FacebookManager instance;

    /// <summary>
    /// Keyed by the exact id string passed to GetAvatar, so "me" and the same user's numeric id are
    /// cached separately.
    /// </summary>
    private Dictionary<string, Sprite> avatarTextures = new Dictionary<string, Sprite>();

    private string appId = "YOUR_FACEBOOK_APP_ID";

    // MonoBehaviour

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        // Set before Init because OnInitialized may run synchronously from here, and its handlers
        // can then reach the manager through Get.
        instance = this;
        Init();
    }

    // Public

    /// <summary>
    /// Init facebook. Login must be retried every time this method is called.
    /// </summary>
    public void Init()
    {
        if(!FB.IsInitialized)
        {
            FB.Init(appId, null, true, true, true, false, true, null, "en_US", null, OnInitialized);
        }
        else
        {
            // When the SDK is already up, completion runs at once, so the access token is re-read
            // and `initialized` is raised again.
            OnInitialized();
        }
    }

    /// <summary>
    /// Gets the friends.
    /// </summary>
    /// <param name="getFriendsCallback">Callback on successful friends query.</param>
    public void GetFriends(Action<IEnumerable<string>> getFriendsCallback)
    {
        FB.API("/me/friends", HttpMethod.GET, delegate (IGraphResult result) {
            // On error CheckResult only logs, and the callback is never invoked.
            if (CheckResult("GetFriends", result))
            {
                // The response's "data" entry is a list of per-friend dictionaries; only each
                // one's "id" string is kept.
                List<object> data = result.ResultDictionary["data"] as List<object>;
                List<string> friendIds = data.ConvertAll(friend => (friend as Dictionary<string, object>)["id"] as string);
                getFriendsCallback(friendIds);
            }
        }, null);
    }

    /// <summary>
    /// Sets my avatar as the sprite of the Image passed.
    /// </summary>
    /// <param name="img">Image.</param>
    public void SetMyAvatar(Image img)
    {
        // Without a login this returns silently and the image keeps its current sprite.
        if (!IsLoggedIn)
        {
            return;
        }

        GetAvatar("me", delegate (string id, Sprite sprite) {
            // The picture may arrive after the Image has been destroyed, so Unity's null check
            // guards the assignment.
            if (img != null)
            {
                // Clearing the material makes the Image draw the sprite with the default UI
                // material.
                img.material = null;
                img.sprite = sprite;
            }
        });
    }

    public void GetMyAvatar(Action<string, Sprite> onGetAvatarCallback)
    {
        if (!IsLoggedIn)
        {
            return;
        }

        GetAvatar("me", onGetAvatarCallback);
    }

	public void GetAvatar(string userId, Action<string, Sprite> onGetAvatarCallback)
    {
        // A cache hit calls back synchronously; a miss calls back later from the request callback,
        // and never if the request fails.
        if(avatarTextures.ContainsKey(userId))
        {
            onGetAvatarCallback(userId, avatarTextures[userId]);
        }
        else
        {
            FB.API(userId + "/picture?type=square&height=128&width=128", HttpMethod.GET, delegate(IGraphResult result)
            {
                // Results with an error, no texture, or a side under 127 pixels (for example
                // 50x50) are neither cached nor passed on, so the callback does not fire.
                if (CheckResult("GetAvatar", result) && result.Texture != null && result.Texture.width >= 127 && result.Texture.height >= 127)
                {
                    // The sprite covers the whole texture with its pivot at the centre.
                    Sprite sprite = Sprite.Create(result.Texture, new Rect(0, 0, result.Texture.width, result.Texture.height), new Vector2(0.5f, 0.5f));
                    // Two requests for the same uncached id both fetch the picture, and the later
                    // response overwrites the cache entry.
                    avatarTextures[userId] = sprite;
                    onGetAvatarCallback(userId, sprite);
                }
            });
        }
    }

    /// <summary>
    /// Logs in with facebook.
    /// </summary>
    public void ConnectWithFacebook(Action onOK)
    {
        // An existing SDK session skips the login dialog and goes straight to the server request,
        // using the token read at initialization.
        if (FB.IsLoggedIn)
        {
            SendConnectWithFacebookRequest(onOK);
        }
        else
        {
            // Asks only for public_profile. If the login fails or is cancelled, onOK is never
            // called.
            FB.LogInWithReadPermissions(new string[] { "public_profile"}, delegate(ILoginResult result)
            {
                if (CheckResult("Login", result))
                {
                    // CheckResult only looks at Error, so this check also drops results that carry
                    // no error but leave the user logged out, such as a cancelled login.
                    if (FB.IsLoggedIn)
                    {
                        accessToken = result.AccessToken;
                        SendConnectWithFacebookRequest(onOK);
                    }
                }
            });
        }

    }

    /// <summary>
    /// Does nothing, and never calls onOk, when not logged in.
    /// </summary>
    public void DisconnectFromFacebook(Action onOk)
    {
        if (FB.IsLoggedIn)
        {
            // Sent before FB.LogOut and before accessToken is cleared, because the request reads
            // UserId from that token.
            SendDisconnectFromhFacebookRequest(onOk);
            FB.LogOut();
            accessToken = null;
            avatarTextures.Remove("me");
        }
    }

    public string UserId
    {
        get
        {
            // Empty string when there is no token, for example after logout or when initialization
            // found no session.
            return accessToken != null ? accessToken.UserId : string.Empty;
        }
    }

    /// <summary>
    /// Property that checks whether we're currently logged in.
    /// </summary>
    /// <value><c>true</c> if is logged in; otherwise, <c>false</c>.</value>
    public bool IsLoggedIn
    {
        get
        {
            return FB.IsLoggedIn;
        }
    }

    /// <summary>
    /// Raises the facebook initialized callback.
    /// </summary>
    private void OnInitialized()
    {
        if (FB.IsInitialized)
        {
            // May be null when no session exists, which makes UserId empty.
            accessToken = AccessToken.CurrentAccessToken;
            FB.ActivateApp();
            AndroidJNIHelper.debug = false;
            if (initialized != null)
            {
                initialized();
            }
        }
        else
        {
            Debug.Log("Facebook initialization error");
        }
    }

    /// <summary>
    /// Raises the app pause event and triggers the facebook callback.
    /// </summary>
    /// <param name="pauseStatus">Pause status.</param>
    private void OnApplicationPause(bool pauseStatus)
    {
        // On resume (pauseStatus false), this reports app activation again, or retries Init if the
        // SDK never finished initializing.
        if (!pauseStatus)
        {
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }
            else
            {
                Init();
            }
        }
    }

    /// <summary>
    /// Helper method to check results from our requests
    /// </summary>
    /// <param name="operation">Operation.</param>
    /// <param name="result">Result.</param>
    private bool CheckResult(string operation, IResult result)
    {
        // Only the Error string decides success; a result without an error counts as OK whatever
        // else it holds.
        if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log(operation + " error: " + result.Error);
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Same local cleanup as DisconnectFromFacebook, but with no server notification and no
    /// callback.
    /// </summary>
    public void LogOut()
    {
        if(FB.IsLoggedIn)
        {
            FB.LogOut();
            accessToken = null;
            avatarTextures.Remove("me");
        }
    }

    // private

    private void SendConnectWithFacebookRequest(Action onOk)
    {
        // The response content is not inspected; any reply just leads to onOk.
        Singleton<ConnectionHandler>.Get.SendRequest<ConnectWithFacebookResponse>(new ConnectWithFacebookRequest { FacebookUserId = UserId }, (response) =>
        {
            OnConnectWithFacebookResponse(response, onOk);
        });
    }

    private void SendDisconnectFromhFacebookRequest(Action onOK)
    {
        DisconnectFromFacebookRequest req = new DisconnectFromFacebookRequest
        {
            FacebookUserId = UserId
        };
        Singleton<ConnectionHandler>.Get.SendNotification(req, true);

        // The callback runs right after the notification is queued, without waiting for any server
        // reply.
        if(onOK != null)
        {
            onOK();
        }
    }

    void OnConnectWithFacebookResponse(ConnectWithFacebookResponse response, Action onOK)
    {
        if(onOK != null)
        {
            onOK();
        }
    }

    public void LogPurchase(string transactionId, string name, string SKU, string category, decimal price, long quantity, string currencyCode)
    {
        // The SDK takes a float, so the decimal price is narrowed; amounts with more than about
        // seven significant digits get rounded.
        Debug.Log("FB LOG PURCHASE: " + (float)price + " " + currencyCode);
        // A null transactionId is sent as an empty string.
        FB.LogPurchase((float)price, currencyCode, new Dictionary<string, object> {
            { "transactionId", transactionId == null ? string.Empty : transactionId },
            { "name", name },
            { "SKU", SKU },
            { "category", category },
            { "quantity", quantity },
            { "currencyCode", currencyCode }
        });
    }

    public void LogInitPurchase(string transactionId, string name, string SKU, string category, decimal price, long quantity, string currencyCode)
    {
        // Logged as an InitiatedCheckout event, with the price as the event's value.
        FB.LogAppEvent(
            AppEventName.InitiatedCheckout,
            (float)price,
            new Dictionary<string, object> {
            { "transactionId", transactionId },
            { "name", name },
            { "SKU", SKU },
            { "category", category },
            { "quantity", quantity },
            { "currencyCode", currencyCode }
        });
    }
}
