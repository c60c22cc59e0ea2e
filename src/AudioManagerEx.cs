using UnityEngine;

public class AudioManagerEx : MonoBehaviour
{
    /// <summary>
    /// Static, so the last instance to run Start owns the source every caller plays through.
    /// </summary>
    public static AudioSource fireAudio;


    // Start is called before the first frame update
    void Start()
    {
        fireAudio = this.GetComponent<AudioSource>();
    }

    /// <summary>
    /// Before any instance has run Start, fireAudio is null and this call throws.
    /// </summary>
    public static void Play()
    {
        fireAudio.PlayOneShot(fireAudio.clip);
    }

}
