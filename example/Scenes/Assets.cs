using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// The project's assets, made once per start: blank sprites and clips, and one mixer with its
/// groups.
/// </summary>
public static class Assets
{
    public static AudioMixer mixer;
    public static AudioMixerGroup musicGroup, interfaceGroup, coinsGroup, starGroup;
    public static AudioMixerGroup[] sfxGroups;
    private static Dictionary<string, Sprite> sprites;

    public static void Make()
    {
        mixer = new AudioMixer();
        mixer.SetFloat("MusicVolume", 0f);
        mixer.SetFloat("SFXsVolume", 0f);
        musicGroup = new AudioMixerGroup("Music", mixer);
        interfaceGroup = new AudioMixerGroup("Interface", mixer);
        coinsGroup = new AudioMixerGroup("Coins", mixer);
        starGroup = new AudioMixerGroup("Stars", mixer);
        sfxGroups = new AudioMixerGroup[16];
        for (int i = 0; i < sfxGroups.Length; i++)
        {
            sfxGroups[i] = new AudioMixerGroup("SFXs" + i, mixer);
        }
        sprites = new Dictionary<string, Sprite>();
    }

    /// <summary>A blank placeholder sprite, the same one for the same name.</summary>
    public static Sprite Sprite(string name)
    {
        if (!sprites.TryGetValue(name, out Sprite sprite))
        {
            sprite = new Sprite(name);
            sprites[name] = sprite;
        }
        return sprite;
    }

    /// <summary>Blank clips named prefix_0, prefix_1, ...</summary>
    public static AudioClip[] Clips(string prefix, int count, float length)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++)
        {
            clips[i] = new AudioClip(prefix + "_" + i, length);
        }
        return clips;
    }
}
