/*
 * Holds one named audio clip with its volume (0 to 1), pitch (0.1 to 3), loop flag and a source
 * hidden from the Inspector.
 */
using UnityEngine;
using UnityEngine.Audio;


[System.Serializable]
public class Sound
{
 public string name;
    public AudioClip clip;
    [Range(0f, 1f)]
    public float volume;
    [Range(.1f, 3f)]
    public float pitsh;

    public bool loop;
    [HideInInspector]
    public AudioSource source;
}
