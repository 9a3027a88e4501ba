// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
namespace UnityEngine
{
	// There is no Java VM: calls reach nothing, object results are blank Java objects.
	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return Blank<T>(methodName);
		}

		public T GetStatic<T>(string fieldName)
		{
			return Blank<T>(fieldName);
		}

		T Blank<T>(string member)
		{
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + member) : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	public static class AndroidJNIHelper
	{
		public static bool debug { get; set; }
	}
}
