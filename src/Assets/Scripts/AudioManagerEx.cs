using UnityEngine;

public class AudioManagerEx : MonoBehaviour
{
    ///  Fields
    //--------------------------------------------
    /// <summary>
    /// オーディオソース
    /// </summary>
    public static AudioSource fireAudio;

    // Use this for initialization
    void Start()
    {
        // The static field is shared, so the last instance to run Start wins.
        fireAudio = GetComponent<AudioSource>();
    }

    public static void Play()
    {
        fireAudio.PlayOneShot(fireAudio.clip);
    }
}
