/*
 * Runs in edit mode too. On enable, it logs a letter per generic type name and asks titleImg to
 * load asynchronously, with Title showing the result on img at native size.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class TestCode : MonoBehaviour 
{
	public Image img;

	public System.Type ttype;
	public DCResourceObject titleImg;

	void OnEnable()
	{
		Load <GameObject> ();
		Load <Sprite> ();

		titleImg.LoadAsync(Title, null);
	}

	void Title (string path, Object spr) {
		img.sprite = spr as Sprite;
		img.SetNativeSize ();
	}

	void Load <T> () where T : Object
	{
		System.Type type = typeof(T);
		
		switch(type.Name)
		{
		case "GameObject":
			Debug.Log("g");
			break;
		case "Sprite":
			Debug.Log("s");
			break;
		}
	}
}
