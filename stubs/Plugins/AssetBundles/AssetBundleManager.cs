// Stand-in for AssetBundleManager (see README): there are no bundles (the art is missing), so every asset it loads is a blank placeholder, handed over on the next frame.
using System;
using UnityEngine;

namespace AssetBundles
{
	public class AssetBundleManager : MonoBehaviour
	{
		static AssetBundleManager instance;

		/// <summary>
		/// Where the bundles would be read from; the stand-in has none to read.
		/// </summary>
		public static void SetSourceAssetBundleDirectory(string relativePath)
		{
		}

		public static void Initialize()
		{
			GameObject go = new GameObject("AssetBundleManager");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<AssetBundleManager>();
		}

		public static AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, Type type)
		{
			if (instance == null)
				Initialize();
			AssetBundleLoadAssetOperation operation = new AssetBundleLoadAssetOperation(assetName, type);
			instance.StartCoroutine(operation.Load());
			return operation;
		}

		public static void GetAsset<T>(string assetBundleName, string assetName, Action<T> callback) where T : UnityEngine.Object
		{
			LoadAssetAsync(assetBundleName, assetName, typeof(T)).onDone = asset => callback(asset as T);
		}
	}
}
