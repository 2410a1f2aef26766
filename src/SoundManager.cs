using UnityEngine;

/// <summary>
/// Plays the music on BGMSource and the sound effects on SFXSource, so each follows its own volume.
/// </summary>
public class SoundManager : MonoBehaviour {
    public static SoundManager Instance;

    public AudioSource BGMSource;
    public AudioSource SFXSource;
    public AudioClip clickClip;
    public AudioClip getGoldClip;

    void Awake()
    {
        Instance = this;
    }
    public void ClickSound()
    {
        SFXSource.PlayOneShot(clickClip);
    }
    public void GetGoldSound()
    {
        SFXSource.PlayOneShot(getGoldClip);
    }
}
