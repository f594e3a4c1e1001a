/*
 * A PlayMaker action that can clear the DCResources cache, unload unused assets and force a
 * garbage collection. It does this on state enter, or on state exit when actionInStateExit is set.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("GameObject")]
	public class PMMemoryManager : FsmStateAction 
	{
		public bool actionInStateExit;

		public bool clearResourceCache;
		public bool unusedResourceUnload;
		public bool garbageCollection;

		public override void OnEnter() 
		{ 
			if ( ! actionInStateExit)
			{
				// Clearing the cache first drops its references before the unused-asset pass runs.
				if(clearResourceCache)
				{
					DCResources.UnloadAllCache();
				}
				
				if(unusedResourceUnload)
				{
					Resources.UnloadUnusedAssets();
				}
				
				if(garbageCollection)
				{
					System.GC.Collect();
				}
			}
			
			// Finishes at once in both modes; the exit-mode work runs later, when the state is
			// left.
			Finish ();
		}
		
		
		public override void OnExit() 
		{ 	
			if (actionInStateExit)
			{
				
				if(clearResourceCache)
				{
					DCResources.UnloadAllCache();
				}
				
				if(unusedResourceUnload)
				{
					Resources.UnloadUnusedAssets();
				}
				
				if(garbageCollection)
				{
					System.GC.Collect();
				}
			}
		}
	}
}
