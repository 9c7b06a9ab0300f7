using UnityEngine;

/// <summary>
/// Enabled in the boss fight, so the camera follows the player's left and right moves.
/// </summary>
public class CameraMove : MonoBehaviour
{
    void LateUpdate()
    {
        CameraFollowPlayer._instance.FollowPlayer();
    }
}
