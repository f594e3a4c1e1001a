/*
 * On back, starts the pauseFriend object through GameObjectProvider.
 */
using UnityEngine;

public class InGameMenuFriendUI : MonoBehaviour {
	
	void BackEvent()
    { 
        GameObjectProvider.Instance.StartupObject("pauseFriend");
    }
}
