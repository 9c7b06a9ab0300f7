/*
 * Plays the jump and sword clips as one-shots on the object's AudioSource; other scripts reach it
 * through the static _instance that Awake sets.
 */
using UnityEngine;

public class LoopPlayMusic : MonoBehaviour
{
    public static LoopPlayMusic _instance;
    //Jump sound
    public AudioClip jumpClip;
    //Sword sound
    public AudioClip swordClip;

    void Awake()
    {
        _instance = this;
    }

    public void JumpMusic()
    {
        GetComponent<AudioSource>().PlayOneShot(jumpClip);
    }

    public void SwayASword()
    {
        GetComponent<AudioSource>().PlayOneShot(swordClip);
    }
}
