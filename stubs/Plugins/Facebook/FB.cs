// Stand-in for the Facebook SDK (see README), a sign-in service: it initialises, nobody is logged in, a login is cancelled, and the analytics calls do nothing.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod
	{
		GET
	}

	public static class AppEventName
	{
		public const string InitiatedCheckout = "fb_mobile_initiated_checkout";
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		/// <summary>
		/// Nobody is ever logged in: there is no sign-in service behind this stand-in.
		/// </summary>
		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null; }
		}

		public static void Init(string appId, string clientToken = null, bool cookie = true, bool logging = true, bool status = true, bool xfbml = false, bool frictionlessRequests = true, string authResponse = null, string javascriptSDKLocale = "en_US", HideUnityDelegate onHideUnity = null, InitDelegate onInitComplete = null)
		{
			IsInitialized = true;
			onInitComplete?.Invoke();
		}

		public static void ActivateApp()
		{
		}

		/// <summary>
		/// The login dialog is closed at once: the result is a cancelled login, with no token.
		/// </summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			callback?.Invoke(new Result(null));
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}

		/// <summary>
		/// Without a logged-in user every graph call answers with an error.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			callback?.Invoke(new Result("An active access token must be used to query " + query));
		}

		public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
		{
		}

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
		}
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string UserId { get; }
	}

	public interface IResult
	{
		string Error { get; }
	}

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public interface IGraphResult : IResult
	{
		IDictionary<string, object> ResultDictionary { get; }
		UnityEngine.Texture2D Texture { get; }
	}

	class Result : ILoginResult, IGraphResult
	{
		public string Error { get; }
		public AccessToken AccessToken { get { return null; } }
		public IDictionary<string, object> ResultDictionary { get { return null; } }
		public UnityEngine.Texture2D Texture { get { return null; } }

		internal Result(string error)
		{
			Error = error;
		}
	}
}
