/*
 * Shows a message on a cover. The static DestroyCover finds every CoverForDelay object and
 * destroys each one's whole GameObject.
 */
using UnityEngine;

using UnityEngine.UI;

public class CoverForDelay : MonoBehaviour {
    public Text msgText;

    public void Init(string message) {
        msgText.text = message;
    }

    public static void DestroyCover() {
        CoverForDelay[] covers = GameObject.FindObjectsOfType<CoverForDelay>();

        if (covers != null) {
            for (int i = 0; i < covers.Length; i++)
                GameObject.Destroy(covers[i].gameObject);
        }
    }
}
