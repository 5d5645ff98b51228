/*
 * Plays the first clip at start, picks a random clip whenever playback stops, and lets Backspace
 * step through the list in order, wrapping at the end.
 */
using UnityEngine;
public class MusicHandler : MonoBehaviour
{
    public AudioClip[] backgroundMusic;
    AudioSource audioSource;
    int number;
    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();              //GET REF Source
        // The array needs at least one clip, since slot 0 is read here.
        audioSource.clip = backgroundMusic[0];                  //INIT FIRST CLIP         
        audioSource.Play();                                     //PLAY AUDIO
      
    }
    private void Update()
    {
        if (!audioSource.isPlaying)                             // IF SOURCE NOT PLAYING
        {
            ChangeMusic();                                      // CHANGE CLIP
        }

        if(Input.GetKeyDown(KeyCode.Backspace))
        {
            // With three clips, number 2 wraps to 0 and replays the clip at slot 0.
            if (number < backgroundMusic.Length - 1)
            {
                number++;
                audioSource.clip = backgroundMusic[number];
                audioSource.Play();
            }

            else if (number >= backgroundMusic.Length - 1)
            {
                number = 0;
                audioSource.clip = backgroundMusic[0];
                audioSource.Play();
            }

        }
    }
    void ChangeMusic()
    {
        number = Random.Range(0, backgroundMusic.Length);          // CHOOSE NEW NUMBER
        audioSource.clip = backgroundMusic[number];                // INIT NEW CLIP
        audioSource.Play();                                        // PLAY AUDIO
        // The chosen clip is swapped into slot 0 while number still points at its old slot, which
        // now holds the former first clip; Backspace steps on from there.
        backgroundMusic[number] = backgroundMusic[0];              // REPLACE CLIP POSITION WITH 1ST CLIP
        backgroundMusic[0] = audioSource.clip;
       
    }

   

}
