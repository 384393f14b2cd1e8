/*
 * Plays the clips in musicArr one after another on this object's AudioSource and wraps back to the
 * first after the last; ChangeVolume sets the source volume directly.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
    public AudioClip[] musicArr;

    private AudioSource audioSource;
    private int currentIndex;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.clip = musicArr[currentIndex];
        audioSource.Play();
    }

    void Update()
    {
        // Polled every frame: once the current clip stops, the next one is loaded and played.
        if (!audioSource.isPlaying)
        {
            audioSource.clip = GetNextClip();
            audioSource.Play();
        }
    }

    public void ChangeVolume(float volume)
    {
        audioSource.volume = volume;
    }

    AudioClip GetNextClip()
    {
        // The index wraps around, for example with 3 clips it goes from 2 back to 0.
        currentIndex = (currentIndex + 1) % musicArr.Length;
        return musicArr[currentIndex];
    }
}
