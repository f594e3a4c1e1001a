/*
 * Each time this component is enabled, it calls DCResources.UnloadAllCache, unloads unused Unity
 * assets, then forces a garbage collection.
 */
using UnityEngine;
using System;

public class GCCollection : MonoBehaviour
{
	void OnEnable ()
	{
		DCResources.UnloadAllCache();
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}
}
