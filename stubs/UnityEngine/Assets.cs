// Stands in for the Unity engine's assets and their components: Sprite, Material, Renderer,
// AudioClip and AudioSource. Nothing is drawn or heard; a played clip is named on the console.
using System;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);

        public Material()
        {
            name = "Default-Material";
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }

        public void SetColor(string property, Color value)
        {
            color = value;
        }
    }

    public class Renderer : Component
    {
        public Material material { get; set; } = new Material();
    }

    public class AudioSource : Behaviour
    {
        private float _volume = 1f;

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public float pitch { get; set; } = 1f;

        public bool isPlaying { get; private set; }

        public float volume
        {
            get { return _volume; }
            set { _volume = Math.Clamp(value, 0f, 1f); }
        }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("sound: " + (clip == null ? "none" : clip.name));
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
