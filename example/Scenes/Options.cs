/*
 * Builds the options panel used by the menu canvases and the level canvas, and keeps its label
 * texts so a scene's ChangeLanguage can receive them through Labels. Build makes PanelOptions with
 * a hidden PanelOption whose hidden sound, tutorial, language and credits sub-panels are wired
 * into PanelOptionsButtons. Menu adds three menu buttons, calls Build and hands over the labels,
 * while LevelScene calls Build and Labels itself. Build reads the mixer groups from Assets, so
 * Assets.Make must have run first.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The options panel of the worlds, level, shop and collection scenes: its sub-panels, the sound
/// sliders, the tutorial list, the language buttons and their labels, and the object tagged
/// Panel/Tutorials where tutorials open.
/// </summary>
public class Options
{
    public PanelOptionsButtons buttons;
    public SoundSlider sound;
    public PanelTutorial tutorial;
    public GameObject tutorials;
    public TextMeshProUGUI optionsTitle, soundButton, soundTitle, music, tutorialButton, tutorialTitle, languagesButton,
        languagesTitle, credits, exit;

    public static Options Build(GameObject canvas)
    {
        Options o = new Options();
        GameObject root = Ui.Add(canvas, "PanelOptions", typeof(PanelOptionsButtons));
        o.buttons = root.GetComponent<PanelOptionsButtons>();
        GameObject option = Ui.Hidden(Ui.Add(root, "PanelOption"));
        o.buttons.panelOption = option;
        o.optionsTitle = Ui.Text(option, "Title");
        o.soundButton = Ui.Text(option, "ButtonSound");
        o.tutorialButton = Ui.Text(option, "ButtonTutorial");
        o.languagesButton = Ui.Text(option, "ButtonLanguages");
        o.credits = Ui.Text(option, "ButtonCredits");
        o.exit = Ui.Text(option, "ButtonExit");

        GameObject sound = Ui.Hidden(Ui.Add(option, "PanelSound", typeof(SoundSlider)));
        o.buttons.panelSound = sound;
        o.soundTitle = Ui.Text(sound, "Title");
        o.music = Ui.Text(sound, "Music");
        o.sound = sound.GetComponent<SoundSlider>();
        // Only the first of the sixteen SFX groups goes to the sound slider, together with the
        // music group.
        o.sound.SFXsMixer = Assets.sfxGroups[0];
        o.sound.MusicMixer = Assets.musicGroup;
        o.sound.SFXsVolumeSlider = Ui.Add(sound, "SliderSFXs", typeof(Slider)).GetComponent<Slider>();
        o.sound.MusicVolumeSlider = Ui.Add(sound, "SliderMusic", typeof(Slider)).GetComponent<Slider>();

        GameObject tutorial = Ui.Hidden(Ui.Add(option, "PanelTutorial", typeof(PanelTutorial)));
        o.buttons.panelTutorial = tutorial;
        o.tutorialTitle = Ui.Text(tutorial, "Title");
        o.tutorial = tutorial.GetComponent<PanelTutorial>();
        // One button per tutorial, named ButtonTuto_01 to ButtonTuto_05. The "0" is fixed text, so
        // a tenth tutorial would be named ButtonTuto_010.
        o.tutorial.buttonsTutos = new GameObject[StartScenes.Tutorials];
        for (int i = 0; i < StartScenes.Tutorials; i++)
        {
            o.tutorial.buttonsTutos[i] = Ui.Add(tutorial, "ButtonTuto_0" + (i + 1), typeof(Image), typeof(Button));
        }

        GameObject language = Ui.Hidden(Ui.Add(option, "PanelLanguage"));
        o.buttons.panelLanguage = language;
        o.languagesTitle = Ui.Text(language, "Title");
        // The language buttons take indices 0 to 3 in this order, and each starts with a hidden
        // Mark.
        string[] codes = { "ES", "EN", "DE", "FR" };
        o.buttons.languagesButtons = new GameObject[codes.Length];
        for (int i = 0; i < codes.Length; i++)
        {
            o.buttons.languagesButtons[i] = Ui.Add(language, "Button" + codes[i], typeof(Button));
            Ui.Hidden(Ui.Add(o.buttons.languagesButtons[i], "Mark", typeof(Image)));
        }

        o.buttons.panelCredits = Ui.Hidden(Ui.Add(option, "PanelCredits"));
        // PanelExit is a sibling of PanelOption under the root, not one of its sub-panels.
        o.buttons.panelExit = Ui.Hidden(Ui.Add(root, "PanelExit"));
        // The Panel/Tutorials object is put on the canvas itself, outside the options panel.
        o.tutorials = Ui.Tagged(canvas, "Tutorials", "Panel/Tutorials");
        return o;
    }

    /// <summary>The shop, collection and options buttons of a menu screen, and the options panel,
    /// their labels handed to the scene's ChangeLanguage.</summary>
    public static Options Menu(GameObject canvas, ChangeLanguage language)
    {
        // The three menu buttons are added before Build, so they come before PanelOptions among
        // the canvas children.
        language.shop = Ui.Text(Ui.Add(canvas, "ButtonShop", typeof(Button)), "Text");
        language.collection = Ui.Text(Ui.Add(canvas, "ButtonCollection", typeof(Button)), "Text");
        language.optionsButton = Ui.Text(Ui.Add(canvas, "ButtonOptions", typeof(Button)), "Text");
        Options o = Build(canvas);
        o.Labels(language);
        return o;
    }

    /// <summary>The coin and gem counters; their texts read "0" in the editor until the totals
    /// change.</summary>
    public static (TextMeshProUGUI coins, TextMeshProUGUI gems) Counters(GameObject canvas)
    {
        GameObject count = Ui.Add(canvas, "PanelCountPlayer", typeof(PanelCountPlayer));
        TextMeshProUGUI coins = Ui.Tagged(count, "TextCoins", "TextCoins", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        TextMeshProUGUI gems = Ui.Tagged(count, "TextGems", "TextGems", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        // The counters are set to "0" here so they do not start empty.
        coins.text = "0";
        gems.text = "0";
        return (coins, gems);
    }

    /// <summary>Hands the panel's labels to the scene's ChangeLanguage.</summary>
    public void Labels(ChangeLanguage language)
    {
        // Only references are copied. This must follow Build, since on an Options that Build did
        // not fill, every label handed over would be null.
        language.optionsTitle = optionsTitle;
        language.soundButton = soundButton;
        language.soundTitle = soundTitle;
        language.music = music;
        language.tutorialButton = tutorialButton;
        language.tutorialTitle = tutorialTitle;
        language.languagesButton = languagesButton;
        language.languagesTitle = languagesTitle;
        language.credits = credits;
        language.exit = exit;
    }
}
