/*
 * Drives the audio manager and the worlds screen's options panel through the test engine host. It
 * calls the same methods the UI buttons call, then asserts on components, mixer values and text.
 * Most tests start from Boot.Fresh, and the Panels helper loads WorldsScene and opens the options
 * panel, plus the sound sub-panel unless asked not to, before returning WorldScenes.options. Time
 * moves only when EngineHost.Frame, Frames or Seconds is called, so each assertion sees the state
 * left by the calls just before it. Each test ends by requiring EngineHost.errors to be empty, so
 * any logged error fails it.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Sound, and the options panel as the worlds screen shows it: sub-panels, sound sliders,
/// languages, the tutorial list and exit.
/// </summary>
public class OptionsTests
{
    [Fact]
    public void StartSoundPlaysTheNamedClipOnItsGroupAndRemovesTheSourceAfterIt()
    {
        Boot.Fresh();
        ManagerAudio audio = ManagerAudio.managerAudio;
        audio.StartSound("gem");
        audio.StartAnimalSound("impala", "saludo");
        AudioSource[] sources = audio.gameObject.GetComponents<AudioSource>();
        // The three sources here and the single music source left at the end show that the music
        // source is the only one before the two sounds start.
        Assert.Equal(3, sources.Length);
        // StartSound resolves "gem" to soundEffects[7] and plays it on sfxMixer[7], the same index
        // in both arrays.
        Assert.Same(audio.soundEffects[7], sources[1].clip);
        Assert.Same(audio.sfxMixer[7], sources[1].outputAudioMixerGroup);
        Assert.True(sources[1].isPlaying);
        // The animal sound takes its clip from that animal's own array, impala[2] for "saludo",
        // but routes it to sfxMixer[6].
        Assert.Same(audio.impala[2], sources[2].clip);
        Assert.Same(audio.sfxMixer[6], sources[2].outputAudioMixerGroup);

        // Both added sources still exist after 0.4 s and are gone after 0.6 s in all, leaving only
        // the music source.
        EngineHost.Seconds(0.4f);
        Assert.Equal(3, audio.gameObject.GetComponents<AudioSource>().Length);
        EngineHost.Seconds(0.2f);
        Assert.Same(audio.audioMusic, Assert.Single(audio.gameObject.GetComponents<AudioSource>()));
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void SlidersAtTheirLowestMuteAndDuckedMusicIsRevertedByTheNextScene()
    {
        SoundSlider sound = Panels().sound;
        // At the sliders' lowest values the mixer does not receive -20 or -24 but -80, which mutes
        // the group.
        sound.SFXsVolumeSlider.value = -20f;
        sound.MusicVolumeSlider.value = -24f;
        // A frame runs before the mixer is read, so the slider changes have been applied.
        EngineHost.Frame();
        Assert.Equal(-80f, Volume("SFXsVolume"));
        Assert.Equal(-80f, Volume("MusicVolume"));
        // Music that quiet is not ducked.
        ManagerAudio.managerAudio.DuckMusicVolume(-23f);
        Assert.Equal(-80f, Volume("MusicVolume"));

        // At 5 the music is loud enough to duck, and DuckMusicVolume then sets MusicVolume to
        // exactly -23.
        sound.MusicVolumeSlider.value = 5f;
        EngineHost.Frame();
        ManagerAudio.managerAudio.DuckMusicVolume(-23f);
        Assert.Equal(-23f, Volume("MusicVolume"));
        // Charging world 1 changes scene and restores the slider's 5 instead of keeping the ducked
        // -23.
        WorldScenes.worldsButtons.ChargeWorld(1);
        Assert.Equal(5f, Volume("MusicVolume"));
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void LanguageButtonRelabelsTheOpenScreenAtOnce()
    {
        Options options = Panels(false);
        PanelOptionsButtons buttons = options.buttons;
        // The four language buttons are read through Marks; on opening, the mark sits on the
        // second one.
        buttons.PanelLanguage();
        Assert.Equal(new[] { false, true, false, false }, Marks(buttons));
        // Index 1 is selected and the Spanish file loaded; with no scene reload, the first button
        // is marked and every label on the open screen is already in Spanish.
        buttons.SelectedLanguage(1);
        ManagerLanguage.managerLanguage.LoadFileLanguage("ES");
        Assert.Equal(new[] { true, false, false, false }, Marks(buttons));
        Assert.Equal("Mundos", ChangeLanguage.changeLanguage.worldTitle.text);
        // A world button's label, on child 4, is "Mundo 2", a line break, then the world's name.
        Assert.Equal("Mundo 2" + Environment.NewLine + "Selva",
            WorldScenes.world.buttonWorld[1].transform.GetChild(4).GetComponent<TextMeshProUGUI>().text);
        Assert.Equal(("Opciones", "Música", "Salir"), (options.optionsTitle.text, options.music.text, options.exit.text));
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void TutorialListEnablesSeenTutorialsAndReplaysOneUnderTheTutorialsPanel()
    {
        Options options = Panels(false);
        ManagerTutorials tutorials = ManagerTutorials.managerTutorials;
        // Seen, as closing it in a level marks it (FeaturesTutorials.OnClickLevel).
        tutorials.prefabsTutorials[1].GetComponent<FeaturesTutorials>().view = true;
        // PanelTutorial builds the list from the tutorial prefabs' view flags; the frame lets it
        // apply.
        options.buttons.PanelTutorial();
        EngineHost.Frame();
        GameObject[] list = options.tutorial.buttonsTutos;
        // Only index 1 was marked seen, so only list[1] is interactable, and its sprite
        // buttonTuto_02 is numbered from one.
        Assert.Equal(new[] { false, true, false, false, false }, list.Select(b => b.GetComponent<Button>().interactable));
        Assert.Same(Assets.Sprite("buttonTuto_02"), list[1].GetComponent<Image>().sprite);

        // The argument 2 shows preTutorial_02 with tutorials[1] as its text, so this call counts
        // tutorials from one.
        tutorials.StartPanelTutoGameButton(2);
        EngineHost.Frame();
        Assert.Equal(1, options.tutorials.transform.childCount);
        Transform shown = options.tutorials.transform.GetChild(0);
        Assert.Equal("preTutorial_02(Clone)", shown.gameObject.name);
        // The language string's {0} is replaced by a line break.
        Assert.Equal(string.Format(ManagerLanguage.managerLanguage.tutorials[1], Environment.NewLine),
            shown.GetChild(1).GetComponent<TextMeshProUGUI>().text);
        // Its pager turns forward once, to its last page, in the centre, with the back button shown.
        PanelScroll pager = shown.GetChild(2).GetComponent<PanelScroll>();
        GameObject back = shown.GetChild(3).gameObject;
        Assert.False(back.activeSelf);
        pager.ActiveRight();
        // Twenty frames let the slide settle within one unit of the centre.
        EngineHost.Frames(20);
        Assert.Equal(1, pager.pagePresent);
        Assert.InRange(pager.pages[1].transform.localPosition.x, -1f, 1f);
        Assert.True(back.activeSelf);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void SubPanelsOpenOneAtATimeAndExitQuits()
    {
        PanelOptionsButtons buttons = Panels(false).buttons;
        buttons.PanelSound();
        buttons.PanelLanguage();
        // Opening Language while Sound is open closes Sound; the options panel stays open beneath
        // either. Open lists options, sound, tutorial, language and credits, in that order.
        Assert.Equal(new[] { true, false, false, true, false }, Open(buttons));
        buttons.PanelLanguage();
        buttons.PanelCredits();
        Assert.Equal(new[] { true, false, false, false, true }, Open(buttons));
        // PanelOptions on the open panel closes it together with every sub-panel, so all five read
        // false.
        buttons.PanelOptions();
        Assert.Equal(new bool[5], Open(buttons));

        // PanelExit only shows the confirmation panel; quitting needs ExitApplication, which the
        // host records as quitRequested.
        buttons.PanelExit();
        Assert.True(buttons.panelExit.activeSelf);
        buttons.ExitApplication();
        Assert.True(EngineHost.quitRequested);
        Assert.Empty(EngineHost.errors);
    }

    /// <summary>The worlds screen with its options open, and its sound panel if asked.</summary>
    private static Options Panels(bool sound = true)
    {
        Boot.Fresh();
        Boot.Load("WorldsScene");
        WorldScenes.options.buttons.PanelOptions();
        if (sound)
        {
            WorldScenes.options.buttons.PanelSound();
        }
        // The frame lets the newly shown panels update once before the caller asserts.
        EngineHost.Frame();
        return WorldScenes.options;
    }

    private static bool[] Open(PanelOptionsButtons b)
    {
        return new[] { b.panelOption, b.panelSound, b.panelTutorial, b.panelLanguage, b.panelCredits }.Select(p => p.activeSelf).ToArray();
    }

    private static bool[] Marks(PanelOptionsButtons b)
    {
        // Child 0 of each language button is its selection mark.
        return b.languagesButtons.Select(l => l.transform.GetChild(0).gameObject.activeSelf).ToArray();
    }

    private static float Volume(string name)
    {
        // Reads the exposed mixer parameter, in the same units the sliders and DuckMusicVolume
        // write.
        Assets.mixer.GetFloat(name, out float value);
        return value;
    }
}
