// Stands in for Unity's engine API: animation, sprites, materials, sound, particles, light and UI,
// with only the members that the game's scripts call. Nothing is drawn or heard: where a screen or
// speakers would show it, a line goes to standard output. Unity itself is not rebuilt.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Plays clips by name; the parameters it is given drive no drawing here.
    /// </summary>
    public class Animator : Behaviour
    {
        public string clip { get; private set; }

        public void Play(string a_clip)
        {
            clip = a_clip;
            Console.WriteLine("Animation: " + a_clip);
        }

        public void SetFloat(string a_name, float a_value)
        {
        }

        public void SetBool(string a_name, bool a_value)
        {
        }
    }

    /// <summary>
    /// Shows one sprite while enabled.
    /// </summary>
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    /// <summary>
    /// Draws a mesh with its material.
    /// </summary>
    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    /// <summary>
    /// A colour and a texture.
    /// </summary>
    public class Material : Object
    {
        public Color color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        public Texture mainTexture;
    }

    /// <summary>
    /// A blank placeholder picture with a name.
    /// </summary>
    public class Sprite : Object
    {
        public Sprite(string a_name)
        {
            name = a_name;
        }
    }

    /// <summary>
    /// A blank placeholder texture with a name.
    /// </summary>
    public class Texture : Object
    {
        public Texture(string a_name)
        {
            name = a_name;
        }
    }

    /// <summary>
    /// A blank placeholder light.
    /// </summary>
    public class Light : Behaviour
    {
    }

    /// <summary>
    /// A sound that plays, named after its object, until stopped.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("Sound: " + gameObject.name);
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>
    /// Particles, emitted while emission is on.
    /// </summary>
    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A line of text on screen.
    /// </summary>
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }

    /// <summary>
    /// A picture on screen, drawn with its material.
    /// </summary>
    public class Image : Behaviour
    {
        public Material material = new Material();
    }
}
