/*
 * While the scroll view moves faster than 0.1, the canvas's pixel-perfect mode is off; it turns
 * back on when the scroll slows.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasSetupByScroll : MonoBehaviour {
	
	public Canvas canvas;
	public ScrollRect scroll;
	
	// Update is called once per frame
	void Update () {
		if(canvas == null || scroll == null)
			return;
			
		// The flag is written only when it needs to change.
		if(scroll.velocity.magnitude > 0.1f)
		{
			if(canvas.pixelPerfect)
				canvas.pixelPerfect = false;	
		}
			
		if(scroll.velocity.magnitude <= 0.1f)
		{
			if(!canvas.pixelPerfect)
				canvas.pixelPerfect = true;	
		}
	
	}
}
