// Stand-in for the Unity engine: animation, sound, materials, textures, sprites and cameras, kept as
// plain data. Nothing is drawn; a played sound prints a line naming its clip.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        internal Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;

        public void Play()
        {
            Console.WriteLine("AudioSource: play " + (clip != null ? clip.name : gameObject.name));
        }

        public void Stop()
        {
        }
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        internal Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public void SetTexture(string name, Texture value)
        {
            textures[name] = value;
        }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
    }
}
