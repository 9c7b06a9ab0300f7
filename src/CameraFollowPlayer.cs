using UnityEngine;

public class CameraFollowPlayer : MonoBehaviour
{
    public static CameraFollowPlayer _instance;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Brings the camera level with the player along x.
    /// </summary>
    public void FollowPlayer()
    {
        Vector3 pos = transform.position;
        transform.position = new Vector3(UIController.player.transform.position.x, pos.y, pos.z);
    }
}
