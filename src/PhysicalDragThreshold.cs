using UnityEngine;
using UnityEngine.EventSystems;

public class PhysicalDragThreshold : MonoBehaviour {
    const float inchToCm = 2.54f;

    [SerializeField] EventSystem eventSystem;   
    [SerializeField] float dragThresholdCM = 0.5f;

    void Start() {
        if (eventSystem == null) {
            eventSystem = GetComponent<EventSystem>();
        }

        SetDragThreshold();  
    }

    void SetDragThreshold()   {
        if (eventSystem != null) {
            eventSystem.pixelDragThreshold = (int)(dragThresholdCM * Screen.dpi / inchToCm); 
        }
    }
}
