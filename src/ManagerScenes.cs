/*
 * Loads scenes by name, and before each load it saves game data and picks the background music for
 * the destination. One instance survives scene changes: the first object to run Start becomes the
 * static reference and is kept across loads, and later copies destroy themselves. Level and world
 * map scenes load asynchronously after a clip is chosen from the current world number and the
 * scene name. WorldsScene and StartScene load synchronously and reset the music. Every load also
 * resumes time if the game was paused.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class ManagerScenes : MonoBehaviour
{
    /// <summary>
    /// Set only by the first instance; ChangeLanguage reads numWorld through it to pick the world
    /// title.
    /// </summary>
    public static ManagerScenes managerScenes;
    /// <summary>
    /// Inspector reference used for the clip switching below, while the volume calls go through the
    /// static ManagerAudio instance.
    /// </summary>
    public ManagerAudio managerAudio;
    /// <summary>
    /// Must hold the destination's world before ChargeScene runs, because the music switch is keyed
    /// on it: a Level_02 name with numWorld 1 matches no case and keeps the current music.
    /// </summary>
    public int numWorld;
    public int numLevel;
    /// <summary>
    /// Mixer group whose mixer exposes the MusicVolume parameter that is read on each level or
    /// world load.
    /// </summary>
    public AudioMixerGroup musicMixer;
    /// <summary>
    /// Only a scratch target for GetFloat's out argument.
    /// </summary>
    private float musicMixerValue;

    private void Start()
    {
        // Registration happens in Start rather than Awake, so code in other objects' Awake cannot
        // rely on managerScenes being set yet.
        if (managerScenes == null)
        {
            managerScenes = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A copy that arrives with a reloaded scene removes its whole GameObject, which keeps
            // the persistent one and its numWorld and numLevel values.
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Every scene change goes through here in a fixed order: save, music, load, then unpause.
    /// </summary>
    public void ChargeScene(string nombreEscena)
    {
        // Runs before the load starts, so the saved data reflects the state of the scene being
        // left.
        ManagerApp.managerApp.Guardar();
        // Any name other than the two menu scenes takes the music-switching, asynchronous path,
        // including names that none of the switches below list.
        if (nombreEscena != "WorldsScene" && nombreEscena != "StartScene" )
        {
            //--------------------MUSICA (World musica menu y Level1 musica nivel)-------------------------//
            musicMixer.audioMixer.GetFloat("MusicVolume", out musicMixerValue);
            // Exact float comparison: RevertVolume is called only when the mixer's MusicVolume
            // reads exactly -23 before the new clip starts.
            if (musicMixerValue == -23f)
            {
                // Goes through the static instance rather than the managerAudio field.
                ManagerAudio.managerAudio.RevertVolume();
            }
            // The two world blocks are independent ifs on numWorld, so for a numWorld other than 1
            // or 2 the music stays unchanged but the scene still loads.
            if (numWorld == 1)
            {
                switch (nombreEscena)
                {
                    // The world map only switches clips when the menu track is not already
                    // playing, so returning to the map while that track plays does not restart it.
                    case "World_01":
                        // The clip is an index into musicMenuClip cast from the ClipsMusicMenu
                        // enum, so the enum order must match the array order set on the audio
                        // manager.
                        if (managerAudio.audioMusic.clip != managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.MainSoundtrackMenu])
                        {
                            managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.MainSoundtrackMenu];
                            managerAudio.audioMusic.Play();
                        }
                        break;
                    // Level cases always assign and Play, which restarts the track from the
                    // beginning even when the same clip was already playing, for example when
                    // Level_01_001 is entered again.
                    case "Level_01_001":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.IntroInstrumentMusic];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_01_002":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.IntroInstrumentMusic];
                        managerAudio.audioMusic.Play();
                        break;
                    // Level_01 tracks follow no numeric pattern, so each case names its clip, and
                    // several levels share one clip.
                    case "Level_01_003":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.StrangeBell];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_01_004":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.MainGrassland];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_01_005":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.IntroInstrumentMusic];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_01_006":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.StrangeBell];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_01_007":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.MainGrassland];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_01_008":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.IntroInstrumentMusic];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_01_009":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.IntroInstrumentMusic];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_01_010":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.StrangeBell];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_01_011":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.EleganceMisterious];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_01_012":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.EleganceMisterious];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_01_013":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.EndGame];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_01_014":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.Suspense];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_01_015":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.EleganceMisterious];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_01_016":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.EndGame];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_01_017":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.Suspense];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_01_018":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.EndGame];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_01_019":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.Suspense];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_01_020":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.EleganceMisterious];
                        managerAudio.audioMusic.Play();
                        break;
                    // Unlisted names fall through without touching the music, so the previous clip
                    // keeps playing into the new scene.
                    default:
                        break;
                }
            }
            // World 2 follows the same pattern with its own clip assignments; 15 of its 20 levels
            // use IntroInstrumentMusic.
            if (numWorld == 2)
            {
                switch (nombreEscena)
                {
                    case "World_02":
                        if (managerAudio.audioMusic.clip != managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.MainSoundtrackMenu])
                        {
                            managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.MainSoundtrackMenu];
                            managerAudio.audioMusic.Play();
                        }
                        break;
                    case "Level_02_001":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.InstrumentalMystery];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_02_002":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.IntroInstrumentMusic];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_02_003":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.InstrumentalIndustrial];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_02_004":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.InstrumentalIndu_Quiet];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_02_005":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.IntroInstrumentMusic];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_02_006":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.IntroInstrumentMusic];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_02_007":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.IntroInstrumentMusic];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_02_008":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.IntroInstrumentMusic];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_02_009":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.IntroInstrumentMusic];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_02_010":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.IntroInstrumentMusic];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_02_011":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.IntroInstrumentMusic];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_02_012":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.StrangeBell];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_02_013":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.MainGrassland];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_02_014":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.IntroInstrumentMusic];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_02_015":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.IntroInstrumentMusic];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_02_016":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.IntroInstrumentMusic];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_02_017":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.IntroInstrumentMusic];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_02_018":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.IntroInstrumentMusic];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_02_019":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.IntroInstrumentMusic];
                        managerAudio.audioMusic.Play();
                        break;
                    case "Level_02_020":
                        managerAudio.audioMusic.clip = managerAudio.musicMenuClip[(int)ManagerAudio.ClipsMusicMenu.IntroInstrumentMusic];
                        managerAudio.audioMusic.Play();
                        break;
                    default:
                        break;
                }
            }
            // LoadSceneAsync returns at once, so the code after it runs while the old scene is
            // still active.
            SceneManager.LoadSceneAsync(nombreEscena);
        }
        else
        {
            // Menu scenes load synchronously; LoadScene finishes on the next frame, and MusicReset
            // runs right after the call.
            SceneManager.LoadScene(nombreEscena);
            ManagerAudio.managerAudio.MusicReset();
        }
        Debug.Log("Cargando escena: "+nombreEscena+"...");
        // A paused game (timeScale 0) is resumed for the destination because timeScale is global
        // and survives scene loads; any other scale, such as 0.5, is left unchanged.
        if(Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
    }
    /// <summary>
    /// Lets UI events in a scene play a named sound through the persistent audio manager by passing
    /// only a string.
    /// </summary>
    public void PlaySound(string soundName)
    {
        ManagerAudio.managerAudio.StartSound(soundName);
    }
}
