using UnityEngine;

/// <summary>
/// Moves forward 0.2 units a frame through a CharacterController, so speed depends on frame rate.
/// </summary>
public class Test : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        GetComponent<CharacterController>().Move(transform.forward * 0.2f);
    }
}
