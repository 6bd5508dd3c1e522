using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace XNALibrary
{
    /// <summary>
    /// Plays sounds by name. A sound is the WAV file <name>.wav in the content folder, loaded on
    /// its first play; each name has one instance, so playing it again restarts it.
    /// </summary>
    public class AudioManager
    {
        private ContentManager content;
        private Dictionary<string, SoundEffectInstance> sounds = new Dictionary<string, SoundEffectInstance>();

        public AudioManager(ContentManager content)
        {
            this.content = content;
        }

        public void PlaySound(string name)
        {
            if (!sounds.ContainsKey(name))
            {
                using (Stream stream = TitleContainer.OpenStream(Path.Combine(content.RootDirectory, name + ".wav")))
                {
                    sounds.Add(name, SoundEffect.FromStream(stream).CreateInstance());
                }
            }
            sounds[name].Stop();
            sounds[name].Play();
        }

        public bool IsSoundPlaying(string name)
        {
            return sounds.ContainsKey(name) && sounds[name].State == SoundState.Playing;
        }
    }
}
