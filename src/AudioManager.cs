using UnityEngine;

/// <summary>
/// Plays this object's AudioSource clip once per call.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public AudioSource fireAudio;


    // Start is called before the first frame update
    void Start()
    {
        // Overwrites any value assigned in the inspector with the AudioSource on this object.
        fireAudio = this.GetComponent<AudioSource>();
    }

    public void Play()
    {
        fireAudio.PlayOneShot(fireAudio.clip);
    }

}
