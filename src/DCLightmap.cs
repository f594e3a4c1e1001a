/*
 * Snapshots every Renderer under this transform along with its lightmap scale/offset. On each
 * enable, it writes those values back together with this component's single lightmapIndex.
 * GrabLightmapRenderInfo must run first to fill the list; until then, enabling does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class DCLightmap : MonoBehaviour 
{
	public int lightmapIndex;
	[System.Serializable]
	public struct LightRenderInfo{
		public Renderer render;
		public Vector4 lightmapScaleOffset;
	}
	public List<LightRenderInfo> lightmapRenderInfo;

	void OnEnable () 
	{
		ApplyLightMapInfo ();
	}
	
	/// <summary>
	/// Every recorded renderer gets the same lightmapIndex; only the scale/offset differs per
	/// entry.
	/// </summary>
	void ApplyLightMapInfo ()
	{
		if (lightmapRenderInfo == null){
			return;
		}
		for(int i =0;i< lightmapRenderInfo.Count;i++){
			lightmapRenderInfo[i].render.lightmapIndex = lightmapIndex;
			lightmapRenderInfo[i].render.lightmapScaleOffset = lightmapRenderInfo[i].lightmapScaleOffset;
		}
	}
	
	
	public void GrabLightmapRenderInfo(){
		if (lightmapRenderInfo == null){
			lightmapRenderInfo = new List<LightRenderInfo>();
		}
		lightmapRenderInfo.Clear();
		GrabLightmapRenderInfo (transform);
	}
	
	void GrabLightmapRenderInfo (Transform t){
		Renderer r = t.GetComponent<Renderer>();
		if (r != null){
			LightRenderInfo info = new LightRenderInfo();
			info.render = r;
			info.lightmapScaleOffset = r.lightmapScaleOffset;
			lightmapRenderInfo.Add(info);
		}
		for(int i =0;i< t.childCount;i++){
			GrabLightmapRenderInfo (t.GetChild(i));
		}
	}
}
