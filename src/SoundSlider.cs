/*
 * Binds two sliders to the mixer parameters "SFXsVolume" and "MusicVolume". Start reads the
 * current mixer values into ranges of -20..20 for SFX and -24..10 for music, clamping lower values
 * to the slider minimum. Update writes each slider back every frame, with the minimum mapped to
 * -80. For SFX, moving the slider starts a looping sample sound, and the resetChecking coroutines
 * stop everything once the value has held steady for 4 seconds.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using System.Collections;

public class SoundSlider : MonoBehaviour
{
    public AudioMixerGroup SFXsMixer;
    public AudioMixerGroup MusicMixer;
    public Slider SFXsVolumeSlider;
    public Slider MusicVolumeSlider;
    public float actualSFXsVolume, actualMusicVolume;
    public IEnumerator checkingVolume, resetVolumeCheck;
    public bool checkingVolumeActive = false;

    void Start()
    {
        SFXsMixer.audioMixer.GetFloat("SFXsVolume", out actualSFXsVolume);
        SFXsVolumeSlider.maxValue = 20f;
        SFXsVolumeSlider.minValue = -20f;
        resetVolumeCheck = resetChecking(SFXsVolumeSlider.value);
        checkingVolume = soundCheck();

        checkingVolumeActive = false;

        // A muted mixer value of -80 is below the range, so the slider reopens at -20, which keeps
        // the group muted.
        if (actualSFXsVolume < -20)
        {
            SFXsVolumeSlider.value = -20f;
        }
        else
        {
            SFXsVolumeSlider.value = actualSFXsVolume;
        }
        
        MusicMixer.audioMixer.GetFloat("MusicVolume", out actualMusicVolume);
        MusicVolumeSlider.maxValue = 10f;
        MusicVolumeSlider.minValue = -24f;

        if (actualMusicVolume < -24)
        {
            MusicVolumeSlider.value = -24f;
        }
        else{
            MusicVolumeSlider.value = actualMusicVolume;
        }
    }

    void Update()
    {
        // The lowest slider value mutes the group by setting -80 dB instead of -20 dB; the reset
        // check still runs, so a sample-sound loop stops there too.
        if (SFXsVolumeSlider.value == -20f)
        {
            SFXsMixer.audioMixer.SetFloat("SFXsVolume", -80);
            StartCoroutine(resetChecking(SFXsVolumeSlider.value));
        }
        else
        {
            SFXsMixer.audioMixer.GetFloat("SFXsVolume", out actualSFXsVolume);

            // After last frame's SetFloat the two values match, so this is true only on a frame
            // where the slider moved. The flag keeps a second sample loop from starting.
            if (actualSFXsVolume != SFXsVolumeSlider.value && !checkingVolumeActive) {
                checkingVolumeActive = true;

                StartCoroutine(soundCheck());
            }
            else
            {
                // A new check starts on each frame without a fresh change, capturing the value at
                // that moment.
                StartCoroutine(resetChecking(SFXsVolumeSlider.value));
            }
            
            SFXsMixer.audioMixer.SetFloat("SFXsVolume", SFXsVolumeSlider.value);
        }

        if (MusicVolumeSlider.value == -24f)
        {
            MusicMixer.audioMixer.SetFloat("MusicVolume", -80);
        }
        else{
            MusicMixer.audioMixer.SetFloat("MusicVolume", MusicVolumeSlider.value);
        }
    }

    /// <summary>
    /// Plays a sample every 3 seconds by starting a new copy of itself after the wait. The loop
    /// ends only through StopAllCoroutines.
    /// </summary>
    IEnumerator soundCheck(){
        ManagerAudio.managerAudio.StartAnimalSound("impala", "saludo");
        yield return new WaitForSeconds(3f);
        StartCoroutine(soundCheck());
    }

    IEnumerator resetChecking(float sliderValue){
        float actualSliderValue = sliderValue;
        yield return new WaitForSeconds(4f);
        if (actualSliderValue == SFXsVolumeSlider.value)
        {
            checkingVolumeActive = false;
            // This stops every coroutine on this component, including the sample loop and every
            // other pending reset check.
            StopAllCoroutines();
        }
    }
}//Fin clase
