/*
 * Keeps a static path-to-object cache for Resources loads, plus tag groups listing the paths
 * loaded under each tag so a group can be dropped at once. Both dictionaries are created lazily by
 * whichever method runs first.
 */
using UnityEngine;
using System.Collections.Generic;

public static class DCResources
{
	//------------------------------------------------------------------
	// Chache
	//------------------------------------------------------------------
	public static Dictionary<string, Object> cache;
	public static Dictionary<string, List<string>> tagCache;

	//------------------------------------------------------------------
	// Load <T>
	//------------------------------------------------------------------
	public static T Load <T> (string path, string tag = null) where T : Object
	{
		if(cache == null)
			cache = new Dictionary<string, Object>();

		if(tagCache == null)
			tagCache = new Dictionary<string, List<string>>();

		// A miss loads and caches the result even when Resources.Load returns null, so a missing
		// asset is not retried until unloaded.
		if(! cache.ContainsKey(path))
		{
			AddCache(path, Resources.Load <T> (path), tag);
		}

		// The cast assumes the object cached under this path is a T.
		return (T) cache[path];
	}
	
	//------------------------------------------------------------------
	// AddCache
	//------------------------------------------------------------------
	public static void AddCache (string path, Object obj, string tag = null)
	{
		if(cache == null)
			cache = new Dictionary<string, Object>();
		
		if(tagCache == null)
			tagCache = new Dictionary<string, List<string>>();

		// Overwrites any earlier entry for the path. The tag list appends without checking, so
		// repeated adds list a path more than once.
		cache[path] = obj;
		
		if( ! string.IsNullOrEmpty(tag))
		{
			if( ! tagCache.ContainsKey(tag))
				tagCache[tag] = new List<string>();
			
			tagCache[tag].Add(path);
		}
	}

	public static T LoadTemporary <T> (string path) where T : Object
	{
		if(cache == null)
			cache = new Dictionary<string, Object>();
		
		if(tagCache == null)
			tagCache = new Dictionary<string, List<string>>();

		// Cache hits are shared, but a miss is loaded without being stored.
		if( ! cache.ContainsKey(path))
		{
			return Resources.Load <T> (path);
		}
		
		return (T) cache[path];
	}
	
	//------------------------------------------------------------------
	// Unload
	//------------------------------------------------------------------
	public static void Unload (string path, bool removeInTagSetToo = false)
	{
		if(cache == null)
			cache = new Dictionary<string, Object>();
		
		if(tagCache == null)
			tagCache = new Dictionary<string, List<string>>();
		
		if(cache.ContainsKey(path))
		{
			cache.Remove (path);
		}
		
		if(removeInTagSetToo)
		{
			foreach(KeyValuePair <string, List<string>> pair in tagCache)
			{
				if(pair.Value != null)
				{
					// Walks backwards so RemoveAt does not shift unvisited items, removing every
					// copy of the path.
					for(int i = pair.Value.Count - 1; i >= 0; i--)
					{
						if(pair.Value[i] == path)
						{
							pair.Value.RemoveAt(i);
						}
					}
				}
			}
		}
	}
	
	//------------------------------------------------------------------
	// UnloadTagSet
	//------------------------------------------------------------------
	public static void UnloadTagSet (string tag)
	{
		if(cache == null)
			cache = new Dictionary<string, Object>();
		
		if(tagCache == null)
			tagCache = new Dictionary<string, List<string>>();
		
		if( ! tagCache.ContainsKey(tag)) return ;
		
		if(tagCache[tag] == null) return ;
		
		for(int i = 0; i < tagCache[tag].Count; i++)
		{
			// Paths are dropped from the cache even if another tag also lists them; that other
			// tag's list keeps the path.
			if(cache.ContainsKey(tagCache[tag][i]))
			{
				cache.Remove (tagCache[tag][i]);
			}
		}
		// The tag key stays, with an empty list ready for reuse.
		tagCache[tag].Clear();
	}
	

	//------------------------------------------------------------------
	// AllCacheClear
	//------------------------------------------------------------------
	public static void UnloadAllCache ()
	{
		if(cache == null)
			cache = new Dictionary<string, Object>();
		
		if(tagCache == null)
			tagCache = new Dictionary<string, List<string>>();
		
		cache.Clear();
		tagCache.Clear();
	}
}
