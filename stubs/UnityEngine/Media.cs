// Stand-in for the Unity engine: audio, animation, textures, materials, renderers and the
// inspector attributes. Nothing is heard or drawn; sources and trails keep time on the clock.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        public AudioClip clip;
        float clipEnd, shotEnd, pausedAt;
        bool paused;

        /// <summary>
        /// True while the clip or a one-shot still sounds on the clock.
        /// </summary>
        public bool isPlaying => !paused && Time.time < Math.Max(clipEnd, shotEnd);

        public void Play()
        {
            paused = false;
            clipEnd = loop ? float.PositiveInfinity : Time.time + clip.length / pitch;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            shotEnd = Math.Max(shotEnd, Time.time + clip.length);
        }

        public void Stop()
        {
            paused = false;
            clipEnd = shotEnd = 0;
        }

        public void Pause()
        {
            if (!paused)
            {
                paused = true;
                pausedAt = Time.time;
            }
        }

        public void UnPause()
        {
            if (paused)
            {
                paused = false;
                clipEnd += Time.time - pausedAt;
                shotEnd += Time.time - pausedAt;
            }
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Stand-in: the state played last.
        /// </summary>
        public string played;

        public void Play(int stateNameHash)
        {
            played = stateNameHash.ToString();
        }

        public void Play(string stateName)
        {
            played = stateName;
        }
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// Stand-in: the animation played last.
        /// </summary>
        public string played;

        public bool Play(string animation)
        {
            played = animation;
            return true;
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;

        public bool HasProperty(string name) => name == "_MainTex" || name == "_Color";
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;

        public Material material
        {
            get => sharedMaterial;
            set => sharedMaterial = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    /// <summary>
    /// Gains a point each frame its object has moved, or by AddPosition.
    /// </summary>
    public class TrailRenderer : Renderer
    {
        readonly List<Vector3> points = new List<Vector3>();
        public Color startColor = Color.white;
        public Gradient colorGradient = new Gradient();
        public AnimationCurve widthCurve = AnimationCurve.Linear(0, 1, 1, 1);
        public float startWidth = 1;
        public int positionCount => points.Count;
        public Vector3 GetPosition(int index) => points[index];

        public void AddPosition(Vector3 position)
        {
            points.Add(position);
        }

        void Update()
        {
            if (points.Count == 0 || points[points.Count - 1] != transform.position)
            {
                points.Add(transform.position);
            }
        }
    }

    /// <summary>
    /// Stand-in: a gradient of two keys, at times 0 and 1.
    /// </summary>
    public class Gradient
    {
        public Color start = Color.white, end = Color.white;

        public Color Evaluate(float time) => Color.Lerp(start, end, time);
    }

    /// <summary>
    /// Stand-in: a straight curve between two keys.
    /// </summary>
    public class AnimationCurve
    {
        float timeStart, valueStart, timeEnd, valueEnd;

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve { timeStart = timeStart, valueStart = valueStart, timeEnd = timeEnd, valueEnd = valueEnd };
        }

        public float Evaluate(float time) => Mathf.Lerp(valueStart, valueEnd, (time - timeStart) / (timeEnd - timeStart));
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }
}
