/*
 * Queues asynchronous Resources loads and works through them one at a time in a coroutine that
 * lives as long as this persistent object. Callers enqueue with the static LoadAsync<T>; asyncList
 * holds the processing order and asyncDict maps each pending path to its entry. A finished asset
 * goes to its callback and then into the DCResources cache under its tag. A path already in that
 * cache skips loading and hands the cached object to the callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DCResourceAsync : MonoBehaviour 
{
	//------------------------------------------------------------------
	// Resource Data
	//------------------------------------------------------------------
	[System.Serializable]
	public class ResourceAsyncEntity
	{
		public string _path;
		public string _tag;
		public System.Type _type;
		public ResourceRequest _request;
		public System.Action<string, Object> _callback;

		public ResourceAsyncEntity(string path, string tag, System.Type type, System.Action<string, Object> callback)
		{
			_path = path;
			_tag = tag;
			_type = type;
			_callback = callback;
		}
		
		/// <summary>
		/// Five types are named; any other type loads through the non-generic call.
		/// </summary>
		public ResourceRequest LoadAsync ()
		{			
			// Matching is on the type's simple name, so typeof(Sprite) becomes
			// LoadAsync<Sprite>(_path).
			switch(_type.Name) {
			case "GameObject":
				_request = Resources.LoadAsync<GameObject>(_path);
				break;
			case "Sprite":
				_request = Resources.LoadAsync<Sprite>(_path);
				break;
			case "Texture2D":
				_request = Resources.LoadAsync<Texture2D>(_path);
				break;
			case "Material":
				_request = Resources.LoadAsync<Material>(_path);
				break;
			case "AudioClip":
				_request = Resources.LoadAsync<AudioClip>(_path);
				break;
			default:
				_request = Resources.LoadAsync(_path, _type);
				break;
			}
			
			return _request;
		}
		
		public void Callback ()
		{
			if(_callback != null)
				_callback(_path, _request.asset);
		}
	}
	public static List<ResourceAsyncEntity> asyncList;
	public static Dictionary<string,ResourceAsyncEntity> asyncDict;

	public static ResourceAsyncEntity currentLoading;

	void Awake () 
	{
		// Kept across scene loads so queued entries keep being served.
		DontDestroyOnLoad(this.gameObject);
		
		StartCoroutine(LoadResource());
	}
	
	//------------------------------------------------------------------
	// LoadResource
	//------------------------------------------------------------------
	IEnumerator LoadResource ()
	{
		if(asyncList == null)
			asyncList = new List<ResourceAsyncEntity>();
		
		if(asyncDict == null)
			asyncDict = new Dictionary<string, ResourceAsyncEntity>();
		
		if(DCResources.cache == null)
			DCResources.cache = new Dictionary<string, Object>();
		
		while(true)
		{
			if(asyncList.Count > 0)
			{
				currentLoading = asyncList[0];
				
				if(DCResources.cache == null || ! DCResources.cache.ContainsKey(currentLoading._path))
				{
					currentLoading.LoadAsync();
					
					// Polls once per frame until the request completes.
					while(! currentLoading._request.isDone)
						yield return 0;
					
					currentLoading.Callback();
					
					// The callback runs before the asset is cached, and a null asset is cached
					// too.
					DCResources.AddCache(currentLoading._path, currentLoading._request.asset, currentLoading._tag);
				}
				else if(currentLoading._callback != null)
				{
					currentLoading._callback(currentLoading._path, DCResources.cache[currentLoading._path]);
				}
				
				if(asyncDict.ContainsKey(currentLoading._path))
				{
					asyncDict.Remove(currentLoading._path);
				}
				
				asyncList.Remove(currentLoading);
				currentLoading = null;
			}
			
			// The loop yields a frame after each handled entry, so entries served from the cache
			// are still handled one per frame.
			yield return null;
		}
	}
	
	public static void LoadAsync <T> (string path, System.Action<string, Object> callback, string tag = null) where T : Object
	{
		// For a path already pending, the existing entry jumps to the front of the queue. The new
		// callback and tag are not stored, so only the first caller's callback fires.
		if(asyncDict != null && (asyncDict.ContainsKey(path)))
		{
			asyncList.Remove(asyncDict[path]);
			asyncList.Insert (0, asyncDict[path]);
		}
		else 
		{
			if(asyncList == null)
				asyncList = new List<ResourceAsyncEntity>();
			
			if(asyncDict == null)
				asyncDict = new Dictionary<string, ResourceAsyncEntity>();
			
			asyncList.Add(asyncDict[path] = new ResourceAsyncEntity(path, tag, typeof(T), callback));
		}
	}
}
