using UnityEngine;

/// <summary>
/// Base of the screens that GameObjectProvider and DCResourceProvider start with an argument.
/// </summary>
public class DCObject : MonoBehaviour {
	public bool isQuit { get; protected set; }
	public bool isKill { get; protected set; }

	public virtual void Startup (object arg) {
		isQuit = false;
	}

	public virtual void Quit () {
		gameObject.SetActive(false);
	}

	public void Kill () {
		isKill = true;
		Destroy(gameObject);
	}
}
