/*
 * Shows the finger animation only when the startup argument is the string "ready". A null or
 * non-string argument hides it.
 */
using UnityEngine;

public class DragToAimUI : DCAnimateClose {

    public GameObject fingerAnimObj;

    public override void Startup(object arg)
    {
        string str = arg as string;
        if (str == "ready")
        {
            fingerAnimObj.SetActive(true);
        }
        else
        {
            fingerAnimObj.SetActive(false);
        }

        base.Startup(arg);
    }
}
