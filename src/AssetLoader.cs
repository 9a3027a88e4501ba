/*
 * Finds the scene's AssetBundleManager once, when the class is first used.
 */
using UnityEngine;
using System;
using AssetBundles;

public static class AssetLoader
{
    private static  AssetBundleManager _mgr;

	static AssetLoader(){
        _mgr = UnityEngine.Object.FindObjectOfType<AssetBundleManager>();
	}
}
