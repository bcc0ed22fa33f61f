// Stand-in for Unity's engine (UnityEngine): the components, assets and the UI, video and event
// types that src/ and the example host use. Nothing is drawn or heard: AudioSource prints what it
// plays, and VideoPlayer only keeps whether it is prepared and playing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Camera : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip played)
        {
            Console.WriteLine(gameObject.name + " plays " + played?.name);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        // Listeners run in the order they were added.
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        /// <summary>
        /// Unity's Image.color is a Color with channels from 0 to 1; here it is a Color32, with
        /// alpha from 0 to 255.
        /// </summary>
        public Color32 color = new Color32(255, 255, 255, 255);
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1;
        public UnityEvent onValueChanged = new UnityEvent();
        float current;

        // Clamped to minValue..maxValue; a change calls onValueChanged.
        public float value
        {
            get { return current; }
            set
            {
                float clamped = Math.Clamp(value, minValue, maxValue);
                if (clamped == current) return;
                current = clamped;
                // Unity's onValueChanged hands its listeners the new float; here they get no
                // argument.
                onValueChanged.Invoke();
            }
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public ulong frameCount;
        public float frameRate;
        public Camera targetCamera;

        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }

        public void Prepare()
        {
            // Unity prepares asynchronously and raises prepareCompleted; here isPrepared is true
            // at once.
            isPrepared = true;
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
