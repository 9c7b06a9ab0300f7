using UnityEngine;

/// <summary>
/// Has no behaviour; adding it to an object does nothing.
/// </summary>
public class RandomWay : MonoBehaviour
{
    void Awake()
    {
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
