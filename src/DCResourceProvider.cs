/*
 * Holds a named catalogue of resource entries set up on the component and serves them by name
 * through static methods. On Awake, each instance merges its list into the shared preparedList and
 * preparedDict, with the first name winning. The first instance flagged isPrimary then becomes
 * Instance, and every other instance destroys its GameObject. Named loads and unloads delegate to
 * DCResources, with temporary entries bypassing the cache. The InstancePrefab overloads resolve a
 * prefab name and a parent tag to objects, instantiate, reparent through DCUtility.setToChild and
 * pass an optional argument to the clone's DCObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class DCResourceProvider : MonoBehaviour 
{
	//------------------------------------------------------------------
	// Singleton
	//------------------------------------------------------------------
	public static DCResourceProvider Instance;
	public bool isPrimary;
	
	//------------------------------------------------------------------
	// Resource Data
	//------------------------------------------------------------------
	[System.Serializable]
	public class ResourceEntity
	{
		public string name;
		public string assetPath;
		
		public string path;
		public DCResourceType type;
		public string tag;
		
		/// <summary>
		/// When true, loads go through LoadTemporary, which returns a cached copy if one exists but
		/// never adds to the cache.
		/// </summary>
		public bool isTemporary;

		public ResourceEntity()
		{
			
		}
		
		public Object Load ()
		{
			// 프리로드에 설정된 일시적인 로드
			//------------------------------------------------------------------
			if(isTemporary)
			{
				// A type value outside these four cases falls through to the null return below.
				switch(type)
				{
				case DCResourceType.GameObject:
					return DCResources.LoadTemporary<GameObject>(path);
				case DCResourceType.Sprite:
					return DCResources.LoadTemporary<Sprite>(path);
				case DCResourceType.Texture2D:
					return DCResources.LoadTemporary<Texture2D>(path);
				case DCResourceType.Material:
					return DCResources.LoadTemporary<Material>(path);
				}
			}
			// Default일경우 로드
			//------------------------------------------------------------------
			else
			{
				switch(type)
				{
				case DCResourceType.GameObject:
					return DCResources.Load<GameObject>(path, tag);
				case DCResourceType.Sprite:
					return DCResources.Load<Sprite>(path, tag);
				case DCResourceType.Texture2D:
					return DCResources.Load<Texture2D>(path, tag);
				case DCResourceType.Material:
					return DCResources.Load<Material>(path, tag);
				}
			}
			return null;
		}
		
		/// <summary>
		/// Uses T as given, ignoring the entry's type field.
		/// </summary>
		public T Load <T> () where T : Object
		{
			// 프리로드에 설정된 일시적인 로드
			//------------------------------------------------------------------
			if(isTemporary)
				return DCResources.LoadTemporary<T>(path);
			// Temporary가 아닐경우 로드
			//------------------------------------------------------------------
			else
				return DCResources.Load<T>(path, tag);
		}
		
		public void Unload ()
		{
			// Entries with a tag also have their path removed from every tag list, not only their
			// own.
			DCResources.Unload(path, (! string.IsNullOrEmpty(tag)));
		}
	}
	public List<ResourceEntity> resourcesList;
	/// <summary>
	/// Shared by all instances: preparedList keeps registration order for preloading, and
	/// preparedDict gives lookup by name.
	/// </summary>
	public static List<ResourceEntity> preparedList;
	public static Dictionary<string, ResourceEntity> preparedDict;

	void Awake () 
	{
		// Runs before the duplicate check, so an instance that is about to be destroyed still
		// contributes its entries.
		PrepareData();
		
		if (Instance == null && isPrimary) {
			Instance = this;
		} else 
			// In Editing, OnEnable called Duplicated
			Destroy(this.gameObject);

	}
	
	public void PrepareData ()
	{
		if(preparedDict == null)
		{
			preparedDict = new Dictionary<string, ResourceEntity>();
		}
		
		if(preparedList == null)
		{
			preparedList = new List<ResourceEntity>();
		}

	
		for(int i = 0; i < resourcesList.Count; i++)
		{
			// A name already registered, by this list or an earlier instance, keeps its first
			// entry; later duplicates are skipped.
			if( ! preparedDict.ContainsKey(resourcesList[i].name))
			{
				preparedList.Add(resourcesList[i]);
				preparedDict[resourcesList[i].name] = resourcesList[i];
			}
		}
	}
	
	//------------------------------------------------------------------
	// UnloadTagSet
	//------------------------------------------------------------------
	public static void UnloadTagSet (string tag)
	{
		DCResources.UnloadTagSet(tag);
	}
	
	//------------------------------------------------------------------
	// Unload
	//------------------------------------------------------------------
	public static void Unload (string name)
	{
		// An unknown name is ignored.
		if( ! preparedDict.ContainsKey(name))
		{
			return ;
		}
		
		preparedDict[name].Unload ();
	}
	//------------------------------------------------------------------
	// Load
	//------------------------------------------------------------------
	public static Object Load (string name)
	{
		// Unknown names return null without touching the cache.
		if( ! preparedDict.ContainsKey(name))
		{
			return null;
		}
		
		return preparedDict[name].Load ();
	}
	//------------------------------------------------------------------
	// Load <T>
	//------------------------------------------------------------------
	public static T Load <T> (string name) where T : Object
	{
		if( ! preparedDict.ContainsKey(name))
		{
			return null;
		}
		
		return preparedDict[name].Load <T> ();
	}
	
	//------------------------------------------------------------------
	// preLoad
	//------------------------------------------------------------------
	public static void PreloadResources (string tag)
	{
		if(string.IsNullOrEmpty(tag))
			return;
		
		// Entries with that tag are loaded in list order. Cacheable ones stay cached under their
		// tag, while temporary ones are loaded and discarded.
		for(int i = 0; i < preparedList.Count; i++)
		{
			if( ! string.IsNullOrEmpty(preparedList[i].tag) && preparedList[i].tag == tag)
			{
				preparedList[i].Load ();
			}
		}
	}
	
	//------------------------------------------------------------------
	// InstancePrefab
	//------------------------------------------------------------------
	public static GameObject InstancePrefab (string prefabName, object arg = null, GameObject parentObject = null)
	{
		// Resolves the name through the catalogue, so an unknown name yields a null prefab and a
		// null result.
		return InstancePrefab (Load<GameObject>(prefabName), arg, parentObject);
	}
	public static GameObject InstancePrefab (string prefabName, Vector3 pos, Quaternion rot, object arg = null, GameObject parentObject = null)
	{
		return InstancePrefab (Load<GameObject>(prefabName), pos, rot, arg, parentObject);
	}
	/// <summary>
	/// The object found with parentTag (a Unity tag, not an object name) becomes the parent.
	/// </summary>
	public static GameObject InstancePrefab (string prefabName, object arg = null, string parentTag = null)
	{
		return InstancePrefab (Load<GameObject>(prefabName), arg, GameObject.FindGameObjectWithTag(parentTag));
	}
	public static GameObject InstancePrefab (string prefabName, Vector3 pos, Quaternion rot, object arg = null, string parentTag = null)
	{
		return InstancePrefab (Load<GameObject>(prefabName), pos, rot, arg, GameObject.FindGameObjectWithTag(parentTag));
	}
	public static GameObject InstancePrefab (GameObject obj, object arg = null, string parentTag = null)
	{
		return InstancePrefab (obj, arg, GameObject.FindGameObjectWithTag(parentTag));
	}
	public static GameObject InstancePrefab (GameObject obj, Vector3 pos, Quaternion rot, object arg = null, string parentTag = null)
	{
		return InstancePrefab (obj, pos, rot, arg, GameObject.FindGameObjectWithTag(parentTag));
	}
	/// <summary>
	/// Returns null for a null prefab. The argument only reaches DCObject.Startup on the clone's
	/// root; a null arg skips Startup altogether, and a clone without DCObject is just logged.
	/// </summary>
	public static GameObject InstancePrefab (GameObject obj, object arg = null, GameObject parentObject = null)
	{
		if(obj != null)
		{	
			GameObject instancePrefab = Object.Instantiate (obj) as GameObject;
			
			if(parentObject != null)
				DCUtility.setToChild(instancePrefab, parentObject, true);
			
			if(arg != null)
			{
				DCObject dcc = instancePrefab.GetComponent<DCObject>();
				if(dcc != null)
				{
					dcc.Startup (arg);
				}else{
					DCLog.Log("obj has not dcobject");
				}
			}

			return instancePrefab;
		}
		return null;
	}
	public static GameObject InstancePrefab (GameObject obj, Vector3 pos, Quaternion rot, object arg = null, GameObject parentObject = null)
	{
		if(obj != null)
		{
			// The clone is placed at pos/rot here, and the same pos, rot and a unit scale are
			// passed again when reparenting.
			GameObject instancePrefab = Object.Instantiate (obj, pos, rot) as GameObject;
			
			if(parentObject != null)
				DCUtility.setToChild(instancePrefab, parentObject, pos, rot, Vector3.one, true);
			
			if(arg != null)
			{
				DCObject dcc = instancePrefab.GetComponent<DCObject>();
				if(dcc != null)
				{
					dcc.Startup (arg);
				}else{
					DCLog.Log("obj has not dcobject");
				}
			}
			
			return instancePrefab;
		}
		return null;
	}
}
