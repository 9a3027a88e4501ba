// Stand-in for AssetBundleManager (see README): a load that finishes on the frame after it began with a blank placeholder of the asked type.
using System;
using System.Collections;
using UnityEngine;

namespace AssetBundles
{
	public class AssetBundleLoadAssetOperation : IEnumerator
	{
		readonly string assetName;
		readonly Type type;
		UnityEngine.Object asset;
		bool done;
		internal Action<UnityEngine.Object> onDone;

		internal AssetBundleLoadAssetOperation(string assetName, Type type)
		{
			this.assetName = assetName;
			this.type = type;
		}

		internal IEnumerator Load()
		{
			yield return null;
			if (type == typeof(GameObject))
				asset = Engine.CreatePlaceholder(assetName);
			else
			{
				asset = (UnityEngine.Object)Activator.CreateInstance(type, true);
				asset.name = assetName;
			}
			done = true;
			onDone?.Invoke(asset);
		}

		public bool IsDone()
		{
			return done;
		}

		public T GetAsset<T>() where T : UnityEngine.Object
		{
			return asset as T;
		}

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return !done;
		}

		public void Reset()
		{
		}
	}
}
