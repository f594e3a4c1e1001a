/*
 * Shows the first fullDot dot images and hides the rest. The dot at index highlightNum gets the
 * highlight color and all others get the normal color.
 */
using UnityEngine;
using UnityEngine.UI;

public class DotNaviagtor : MonoBehaviour {
	
	public Color normalColor;
	public Color highlightColor;
	
	public Image[] dotImage;
	
	public void UpdateDot(int fullDot, int highlightNum){
		for(int i = 0 ; i < dotImage.Length ; i++){
			dotImage[i].gameObject.SetActive(i < fullDot);
			dotImage[i].color = (i == highlightNum) ? highlightColor : normalColor;
		}
	}
}
