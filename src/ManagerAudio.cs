/*
 * Plays all music and short sounds from one persistent object. The first instance becomes the
 * shared singleton, starts looping menu music on its own AudioSource and survives scene loads;
 * later copies destroy themselves. StartSound and StartAnimalSound each add a temporary
 * AudioSource, choose a clip and mixer group from a name, play it, wait the clip's length in a
 * coroutine, then remove the source. The looping "mill" sound instead ends up in millSource:
 * Update pauses it while Time.timeScale is 0 and plays it otherwise, and OnSceneLoaded removes it.
 * DuckMusicVolume and RevertVolume lower and then restore the MusicVolume mixer parameter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Audio;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ManagerAudio : MonoBehaviour
{
    public static ManagerAudio managerAudio;
    private Scene thisScene;
    /// <summary>
    /// Looping mill source handed over by SoundProcessing after its wait; destroyed on each scene
    /// load.
    /// </summary>
    private AudioSource millSource;
    /// <summary>
    /// While true, Update makes millSource follow Time.timeScale.
    /// </summary>
    private bool millChecking;

    [HideInInspector] public AudioSource audioMusic;

    //Sounds
    [Header("Animal Sounds")]
    public AudioClip[] cocodrilo;
    /// <summary>
    /// AnimalSoundProcessing reads each animal array by sound: 0 caida_buena, 1 caida_mala, 2
    /// saludo, 3 daño1, 4 daño2.
    /// </summary>
    public AudioClip[] elefante, gorila, impala, jirafa, lemur, leon, cebra, flamenco, guepardo;

    [Header("Other")]
    //Music
    public AudioMixerGroup musicMixer;
    /// <summary>
    /// Indexed through ClipsMusicMenu.
    /// </summary>
    public AudioClip[] musicMenuClip;
    // Index of each clip in musicMenuClip; MainSoundtrackMenu is the menu music.
    public enum ClipsMusicMenu { MainSoundtrackMenu, IntroInstrumentMusic, StrangeBell, MainGrassland, EleganceMisterious, EndGame, Suspense, InstrumentalMystery, InstrumentalIndustrial, InstrumentalIndu_Quiet };

    //InterfaceSounds
    public AudioMixerGroup interfaceMixer;
    /// <summary>
    /// Indexes 0 to 5 match the names aceptar, back, generico, acept_tittle_Comenzar, slide and
    /// popup in SoundProcessing.
    /// </summary>
    public AudioClip[] interfaceSounds;

    //SFXs
    public AudioMixerGroup[] sfxMixer;
    /// <summary>
    /// sfxMixer is indexed in step with soundEffects, except that sfxMixer[6] routes every animal
    /// sound.
    /// </summary>
    public AudioClip[] soundEffects;

    //Volts
    public AudioMixerGroup coinsMixer;
    /// <summary>
    /// The five entries are played by the names coin_A_grave, coin_B, coin_C#, coin_D and coin_E.
    /// </summary>
    public AudioClip[] coinScale;

    //Stars
    public AudioMixerGroup starMixer;
    public AudioClip[] starScale;

    //extra
    public float lastMusicValue;

    void Awake()
    {
        millChecking = false;

        // Only the first instance is kept. A copy that arrives with a later scene destroys itself,
        // so the music already playing is not restarted.
        if (managerAudio == null)
        {
            managerAudio = this;

            audioMusic = gameObject.AddComponent<AudioSource>();
            audioMusic.clip = musicMenuClip[(int)ClipsMusicMenu.MainSoundtrackMenu];
            audioMusic.outputAudioMixerGroup = musicMixer;
            audioMusic.loop = true;
            audioMusic.Play();

            // Only the kept instance subscribes, so OnSceneLoaded runs once per load.
            SceneManager.sceneLoaded += OnSceneLoaded;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }       
    }

    public void Update()
    {
        if (millChecking)
        {
            // Time.timeScale is 0 while ManagerButtons.PauseTime or an interstitial has stopped
            // the game.
            if (Time.timeScale == 0)
            {
                millSource.Pause();
            }
            else
            {
                if (!millSource.isPlaying)
                {
                    millSource.Play();
                }
            }
        }
    }

    public void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Any scene change ends the mill loop and stops Update from touching millSource.
        Destroy(millSource);
        millChecking = false;
    }

    public void StartSound(string clipName)
    {
        // Each call starts its own coroutine, so overlapping sounds all play; the field keeps only
        // the most recent one.
        soundProcess = SoundProcessing(clipName);
        StartCoroutine(soundProcess);
    }

    IEnumerator soundProcess;

    public void StartAnimalSound(string animalName, string animalSound)
    {
        animalSoundProcess = AnimalSoundProcessing(animalName, animalSound);
        StartCoroutine(animalSoundProcess);
    }

    IEnumerator animalSoundProcess;

    public void MusicReset()
    {
        // Switches back only when another clip is loaded, so calling this while the theme plays
        // does not restart it.
        if (audioMusic.clip != musicMenuClip[(int)ClipsMusicMenu.MainSoundtrackMenu])
        {
            audioMusic.clip = musicMenuClip[(int)ClipsMusicMenu.MainSoundtrackMenu];
            audioMusic.Play();
        }
    }

    /// <summary>
    /// Maps a name to a clip and mixer group. An unrecognised name leaves the source without a clip
    /// and removes it after the default 0.1 s.
    /// </summary>
    IEnumerator SoundProcessing(string clipName)
    {
        float clipDuration = 0.1f;
        // Each sound gets its own source on this object, which lets several play at once.
        AudioSource audio = gameObject.AddComponent<AudioSource>();

        if (clipName == "aceptar")
        {
            audio.clip = interfaceSounds[0];
            audio.outputAudioMixerGroup = interfaceMixer;
            clipDuration = interfaceSounds[0].length;
        }
        else if (clipName == "back")
        {
            audio.clip = interfaceSounds[1];
            audio.outputAudioMixerGroup = interfaceMixer;
            clipDuration = interfaceSounds[1].length;
        }
        else if (clipName == "generico")
        {
            audio.clip = interfaceSounds[2];
            audio.outputAudioMixerGroup = interfaceMixer;
            clipDuration = interfaceSounds[2].length;
        }
        else if (clipName == "acept_tittle_Comenzar")
        {
            audio.clip = interfaceSounds[3];
            audio.outputAudioMixerGroup = interfaceMixer;
            clipDuration = interfaceSounds[3].length;
        }
        else if (clipName == "slide")
        {
            audio.clip = interfaceSounds[4];
            audio.outputAudioMixerGroup = interfaceMixer;
            clipDuration = interfaceSounds[4].length;
        }
        else if (clipName == "popup")
        {
            audio.clip = interfaceSounds[5];
            audio.outputAudioMixerGroup = interfaceMixer;
            clipDuration = interfaceSounds[5].length;
        }
        else if (clipName == "collision_roca")
        {
            audio.clip = soundEffects[0];
            audio.outputAudioMixerGroup = sfxMixer[0];
            // Each collision plays at a random pitch between 0.7 and 1.3 times normal.
            audio.pitch = Random.Range(0.7f, 1.3f);
            clipDuration = soundEffects[0].length;
        }
        else if (clipName == "collision_caja")
        {
            audio.clip = soundEffects[1];
            audio.outputAudioMixerGroup = sfxMixer[1];
            audio.pitch = Random.Range(0.7f, 1.3f);
            clipDuration = soundEffects[1].length;
        }
        else if (clipName == "collision_valla")
        {
            audio.clip = soundEffects[2];
            audio.outputAudioMixerGroup = sfxMixer[2];
            audio.pitch = Random.Range(0.7f, 1.3f);
            clipDuration = soundEffects[2].length;
        }
        else if (clipName == "boost")
        {
            audio.clip = soundEffects[3];
            audio.outputAudioMixerGroup = sfxMixer[3];
            clipDuration = soundEffects[3].length;
        }
        else if (clipName == "remolino")
        {
            audio.clip = soundEffects[4];
            audio.outputAudioMixerGroup = sfxMixer[4];
            clipDuration = soundEffects[4].length;
        }
        else if (clipName == "button")
        {
            audio.clip = soundEffects[5];
            audio.outputAudioMixerGroup = sfxMixer[5];
            clipDuration = soundEffects[5].length;
        }
        else if (clipName == "coinCount")
        {
            audio.clip = soundEffects[6];
            clipDuration = soundEffects[6].length;
        }
        else if (clipName == "mill")
        {
            audio.clip = soundEffects[12];
            audio.outputAudioMixerGroup = sfxMixer[12];
            // A near-zero wait hands the looping source over to millSource on the coroutine's next
            // resume.
            clipDuration = 0.00001f;
            audio.loop = true;

        }
        else if (clipName == "doorOpen")
        {
            audio.clip = soundEffects[13];
            audio.outputAudioMixerGroup = sfxMixer[13];
            clipDuration = soundEffects[13].length;
        }
        else if (clipName == "dash")
        {
            audio.clip = soundEffects[14];
            audio.outputAudioMixerGroup = sfxMixer[14];
            clipDuration = soundEffects[14].length;
        }
        else if (clipName == "bounce")
        {
            audio.clip = soundEffects[15];
            audio.outputAudioMixerGroup = sfxMixer[15];
            clipDuration = soundEffects[15].length;
        }
        else if (clipName == "gem")
        {
            audio.clip = soundEffects[7];
            audio.outputAudioMixerGroup = sfxMixer[7];
            clipDuration = soundEffects[7].length;
        }
        else if (clipName == "spike")
        {
            audio.clip = soundEffects[8];
            audio.outputAudioMixerGroup = sfxMixer[8];
            clipDuration = soundEffects[8].length;
        }
        else if (clipName == "tree")
        {
            audio.clip = soundEffects[9];
            audio.outputAudioMixerGroup = sfxMixer[9];
            clipDuration = soundEffects[9].length;
        }
        else if (clipName == "jarron")
        {
            audio.clip = soundEffects[10];
            audio.outputAudioMixerGroup = sfxMixer[10];
            clipDuration = soundEffects[10].length;
        }
        else if (clipName == "seto")
        {
            audio.clip = soundEffects[11];
            audio.outputAudioMixerGroup = sfxMixer[11];
            clipDuration = soundEffects[11].length;
        }
        else if (clipName == "coin_A_grave")
        {
            audio.clip = coinScale[0];
            audio.outputAudioMixerGroup = coinsMixer;
            clipDuration = coinScale[0].length;
        }
        else if (clipName == "coin_B")
        {
            audio.clip = coinScale[1];
            audio.outputAudioMixerGroup = coinsMixer;
            clipDuration = coinScale[1].length;
        }
        else if (clipName == "coin_C#")
        {
            audio.clip = coinScale[2];
            audio.outputAudioMixerGroup = coinsMixer;
            clipDuration = coinScale[2].length;
        }
        else if (clipName == "coin_D")
        {
            audio.clip = coinScale[3];
            audio.outputAudioMixerGroup = coinsMixer;
            clipDuration = coinScale[3].length;
        }
        else if (clipName == "coin_E")
        {
            audio.clip = coinScale[4];
            audio.outputAudioMixerGroup = coinsMixer;
            clipDuration = coinScale[4].length;
        }
        else if (clipName == "star0")
        {
            audio.clip = starScale[0];
            audio.outputAudioMixerGroup = starMixer;
            clipDuration = starScale[0].length;
        }
        else if (clipName == "star1")
        {
            audio.clip = starScale[1];
            audio.outputAudioMixerGroup = starMixer;
            clipDuration = starScale[1].length;
        }
        else if (clipName == "star2")
        {
            audio.clip = starScale[2];
            audio.outputAudioMixerGroup = starMixer;
            clipDuration = starScale[2].length;
        }

        audio.Play();

        // WaitForSeconds counts scaled time, so while Time.timeScale is 0 the wait does not
        // advance and the source is not removed.
        yield return new WaitForSeconds(clipDuration);
        // Every name except "mill" has its source removed once the wait ends.
        if (clipName != "mill") 
        {
            Destroy(audio);
        }
        else
        {
            // The mill source is kept rather than destroyed; it is released on the next scene
            // load, or when another mill's source takes its place.
            Destroy(millSource);
            millSource = audio;
            millChecking = true;
        }
    }

    /// <summary>
    /// Copies the chosen animal's clips into a five-slot buffer, then picks one by sound name and
    /// routes it through sfxMixer[6]. An unrecognised sound name leaves the source without a clip
    /// and removes it after 0.1 s.
    /// </summary>
    IEnumerator AnimalSoundProcessing(string animal, string sound)
    {
        AudioClip[] usedClips = new AudioClip[5];
        float clipDuration = 0.1f;
        AudioSource audio = gameObject.AddComponent<AudioSource>();

        switch (animal)
        {
            case "guepardo":
                for (int i = 0; i < guepardo.Length; i++)
                {
                    usedClips[i] = guepardo[i];
                }
                break;

            case "cocodrilo":
                for (int i = 0; i < cocodrilo.Length; i++)
                {
                    usedClips[i] = cocodrilo[i];
                }
                break;

            case "elefante":
                for (int i = 0; i < elefante.Length; i++)
                {
                    usedClips[i] = elefante[i];
                }
                break;

            case "gorila":
                for (int i = 0; i < gorila.Length; i++)
                {
                    usedClips[i] = gorila[i];
                }
                break;

            case "impala":
                for (int i = 0; i < impala.Length; i++)
                {
                    usedClips[i] = impala[i];
                }
                break;

            case "jirafa":
                for (int i = 0; i < jirafa.Length; i++)
                {
                    usedClips[i] = jirafa[i];
                }
                break;

            case "lemur":
                for (int i = 0; i < lemur.Length; i++)
                {
                    usedClips[i] = lemur[i];
                }
                break;

            case "leon":
                for (int i = 0; i < leon.Length; i++)
                {
                    usedClips[i] = leon[i];
                }
                break;

            case "cebra":
                for (int i = 0; i < cebra.Length; i++)
                {
                    usedClips[i] = cebra[i];
                }
                break;

            case "flamenco":
                for (int i = 0; i < flamenco.Length; i++)
                {
                    usedClips[i] = flamenco[i];
                }
                break;

            default:
                break;
        }

        // The sound name picks the slot, for example "saludo" plays usedClips[2].
        switch (sound)
        {
            case "caida_buena":
                audio.clip = usedClips[0];
                audio.outputAudioMixerGroup = sfxMixer[6];
                clipDuration = usedClips[0].length;
                break;
            case "caida_mala":
                audio.clip = usedClips[1];
                audio.outputAudioMixerGroup = sfxMixer[6];
                clipDuration = usedClips[1].length;
                break;
            case "saludo":
                audio.clip = usedClips[2];
                audio.outputAudioMixerGroup = sfxMixer[6];
                clipDuration = usedClips[2].length;
                break;
            case "daño1":
                audio.clip = usedClips[3];
                audio.outputAudioMixerGroup = sfxMixer[6];
                clipDuration = usedClips[3].length;
                break;
            case "daño2":
                audio.clip = usedClips[4];
                audio.outputAudioMixerGroup = sfxMixer[6];
                clipDuration = usedClips[4].length;
                break;
            default:
                break;
        }

        audio.Play();

        yield return new WaitForSeconds(clipDuration);
        Destroy(audio);
    }

    /// <summary>
    /// Saves the current MusicVolume before changing it. The save is skipped when the level already
    /// equals duckValue. Ducking applies only when the saved level is above -24: a level of -10
    /// becomes -23 when called from PauseScene, while a level of -30 is left unchanged.
    /// </summary>
    public void DuckMusicVolume(float duckValue)
    {
        //set music volume
        float musicValue;
        musicMixer.audioMixer.GetFloat("MusicVolume", out musicValue);
        // Already ducked: the level stored by the first call stays for RevertVolume.
        if (musicValue != duckValue)
        {
            lastMusicValue = musicValue;
        }

        if (lastMusicValue > -24f)        
        {
            musicMixer.audioMixer.SetFloat("MusicVolume", duckValue);
        }      
    }

    public void RevertVolume()
    {
        // Writes back the level stored by the last duck. With no earlier duck it writes the
        // field's initial value, which is 0 unless set in the Inspector.
        musicMixer.audioMixer.SetFloat("MusicVolume", lastMusicValue);
    }
}
