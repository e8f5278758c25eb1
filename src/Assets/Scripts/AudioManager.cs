using UnityEngine;

/// <summary>
/// Plays this object's AudioSource clip; the source is looked up in Start.
/// </summary>
public class AudioManager : MonoBehaviour
{

    ///  Fields
    //--------------------------------------------
    /// <summary>
    /// オーディオソース
    /// </summary>
    public AudioSource fireAudio;

    // Use this for initialization
    void Start()
    {
        // Start replaces any AudioSource set in the inspector with this object's own.
        fireAudio = GetComponent<AudioSource>();
    }
    
    public void Play()
    {
        fireAudio.PlayOneShot(fireAudio.clip);
    }
}
