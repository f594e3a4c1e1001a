using UnityEngine;
using UnityEngine.EventSystems;

public class PhysicalDragThreshold : MonoBehaviour {
    const float inchToCm = 2.54f;

    [SerializeField] EventSystem eventSystem;   
    [SerializeField] float dragThresholdCM = 0.5f;

    void Start() {
        if (eventSystem == null) {
            // Falls back to an EventSystem on the same object.
            eventSystem = GetComponent<EventSystem>();
        }

        SetDragThreshold();  
    }

    void SetDragThreshold()   {
        // An unknown density reads as 0 dpi; the event system's default threshold then stays.
        if (eventSystem != null && Screen.dpi > 0) {
            // At 320 dpi, 0.5 cm gives 0.5 × 320 / 2.54 ≈ 62.99, which truncates to 62 pixels.
            eventSystem.pixelDragThreshold = (int)(dragThresholdCM * Screen.dpi / inchToCm); 
        }
    }
}
