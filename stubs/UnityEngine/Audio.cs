// Stand-in of UnityEngine.Audio: a mixer that keeps its named parameters ("MusicVolume",
// "SFXsVolume"), and its groups. Nothing is heard.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool GetFloat(string name, out float value)
        {
            return parameters.TryGetValue(name, out value);
        }

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixerGroup(string name, AudioMixer audioMixer)
        {
            this.name = name;
            this.audioMixer = audioMixer;
        }

        public AudioMixer audioMixer { get; }
    }
}
