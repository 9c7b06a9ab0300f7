// Stand-in for EasyTouch's EasyButton: the host raises On_ButtonDown with the touched button's name.
using UnityEngine;

public class EasyButton : MonoBehaviour
{
    public delegate void ButtonDownHandler(string buttonName);

    public static event ButtonDownHandler On_ButtonDown;

    /// <summary>Called by the host when a touch lands on the named button.</summary>
    public static void Touch(string buttonName)
    {
        if (On_ButtonDown != null) On_ButtonDown(buttonName);
    }
}
