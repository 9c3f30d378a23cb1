/*
 * Holds static game settings and a helper that adds an AudioSource to a GameObject, set up for
 * non-looping, manual playback with linear rolloff.
 */
using UnityEngine;

[System.Serializable]
public class GameConstants
{
    [System.NonSerialized]
    public static int LevelLockFrom = 1;
    [System.NonSerialized]
    public static int ExcavatorNo;
    [System.NonSerialized]
    public static float LevelTime;
    [System.NonSerialized]
    public static int LevelNo;
    public virtual void ResetAll()
    {
        PlayerPrefs.SetInt("FirstTime", 0);
    }
    public static  AudioSource  CreateAudioSource(AudioClip clip, GameObject gameObject)
    {
        // The source is attached to the given object and returned stopped, and each call adds
        // another component.
        AudioSource source = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
        source.clip = clip;
        source.playOnAwake = false;
        source.loop = false;
        source.rolloffMode = AudioRolloffMode.Linear;
        source.Stop();
        return source;
    }
    public virtual void Main()
    {
    }
}
