using UnityEngine;

/// <summary>
/// On the Card prefab: the outfit picture and the widgets whose depth SelectCard sets.
/// </summary>
public class CardInfo : MonoBehaviour
{
    //Outfit picture
    public UITexture cardTexture;
    //Widgets stacked by depth
    public UIWidget[] widgets;
}
