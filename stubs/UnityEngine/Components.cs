// Stand-in for the Unity engine (not Unity's code): Camera, Animator, Animation, ParticleSystem, LineRenderer
// and AudioSource, keeping the state that the scripts set.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public Color backgroundColor { get; set; }

        // The enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
                    .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        // A perspective ray from the camera through the pixel, with the vertical field of view over the screen.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float h = (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float aspect = (float)Screen.width / Screen.height;
            var local = new Vector3((2f * pos.x / Screen.width - 1f) * h * aspect, (2f * pos.y / Screen.height - 1f) * h, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value) { integers[name] = value; }

        public int GetInteger(string name) { return integers.TryGetValue(name, out int value) ? value : 0; }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class AnimationState
    {
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        string playing;

        public AnimationClip clip { get; set; }

        public void AddClip(AnimationClip clip, string newName)
        {
            states.Add(new AnimationState { name = newName, clip = clip });
            if (this.clip == null) this.clip = clip;
        }

        public int GetClipCount() { return states.Count; }

        // Plays the named clip; false when there is none.
        public bool Play(string animation)
        {
            if (!states.Any(s => s.name == animation)) return false;
            playing = animation;
            return true;
        }

        /// <summary>
        /// In this stub a clip counts as playing until another clip is played, whatever its length;
        /// in Unity a clip that does not loop stops when it ends, and IsPlaying then turns false.
        /// </summary>
        public bool IsPlaying(string name) { return playing == name; }

        public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
    }

    public class ParticleSystem : Component
    {
        public float duration { get; set; } = 5f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] positions = new Vector3[2];

        public float startWidth { get; private set; } = 1f;
        public float endWidth { get; private set; } = 1f;

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// In this stub isPlaying stays true until Stop is called; in Unity a source that does not
        /// loop stops by itself at the end of its clip.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
