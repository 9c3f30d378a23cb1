using UnityEngine;

/// <summary>
/// Game sounds; makes the source that every menu button plays from its button clip.
/// </summary>
public class SoundController : MonoBehaviour
{
    public AudioClip ButtonAudioClip;
    public AudioSource ButtonAudioSource;

    public void Awake()
    {
        ButtonAudioSource = GameConstants.CreateAudioSource(ButtonAudioClip, gameObject);
    }
}
