/*
 * Plays the click and hit sounds through one `AudioSource`; setting a new clip cuts off the
 * previous sound. The slider acts as a mute toggle stored in `Main.save.muteSound`, and `Start`
 * applies that stored state.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour {
    public AudioClip click, hit;
    public AudioSource audio;
    public Slider musicSlider;
    void Update()
    {    
    }
    public void playClick()
    {
        audio.clip = click;
        audio.Play();
    }
    public void playHit()
    {
        audio.clip = hit;
        audio.Play();
    }
    public void SLiderChanged()
    {
        // Snaps the slider to either end. For example, 0.6 becomes 1 and unmutes, while 0.5
        // becomes 0 and mutes.
        if (musicSlider.value > 0.5f)
        {
            musicSlider.value = 1;
            gameObject.GetComponent<Main>().save.muteSound = false;
            audio.mute = false;    
        }
        else
        {
            musicSlider.value = 0;
            gameObject.GetComponent<Main>().save.muteSound = true;
            audio.mute = true;            
        }
    }
    void Start()
    {
        if (gameObject.GetComponent<Main>().save.muteSound)
        {
            musicSlider.value =0 ;
            audio.mute = true;
        }
        else
        {
            musicSlider.value = 1;
            audio.mute = false;
        }
    }
}
