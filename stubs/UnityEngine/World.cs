// A plain stand-in for the Unity engine: physics, sound, graphics and settings; no rendering, no real physics.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        internal virtual float size => 0.5f;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float size => radius;
    }

    /// <summary>Moves its object; the ground is the plane y = 0. Walking into a trigger sends it OnTriggerEnter.</summary>
    public class CharacterController : Collider
    {
        HashSet<Collider> inside = new HashSet<Collider>();
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }

        public void Move(Vector3 motion)
        {
            var from = transform.position;
            var to = from + motion;
            isGrounded = to.y <= 0;
            if (isGrounded) to.y = 0;
            transform.position = to;
            velocity = Time.deltaTime > 0 ? (to - from) / Time.deltaTime : Vector3.zero;
            foreach (var trigger in Engine.Live<Collider>().Where(c => c.isTrigger && c != this))
                if ((trigger.transform.position - to).magnitude > trigger.size + size) inside.Remove(trigger);
                else if (inside.Add(trigger)) trigger.gameObject.SendMessage("OnTriggerEnter", this);
        }
    }

    public enum QueryTriggerInteraction { Collide = 2 }

    public struct RaycastHit { public Collider collider; }

    public static class Physics
    {
        // The nearest collider whose sphere the swept sphere touches; those it overlaps at the origin are skipped.
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            hitInfo = default;
            direction = direction / direction.magnitude;
            foreach (var c in Engine.Live<Collider>())
            {
                var m = origin - c.transform.position;
                var reach = radius + c.size;
                var b = Vector3.Dot(m, direction);
                var q = m.sqrMagnitude - reach * reach;
                if (q <= 0 || b * b < q) continue;
                var distance = -b - (float)Math.Sqrt(b * b - q);
                if (distance >= 0 && distance <= maxDistance)
                {
                    maxDistance = distance;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public enum ForceMode { Acceleration = 5 }

    public class Rigidbody : Component
    {
        public float maxAngularVelocity = 7;
        public Vector3 angularVelocity;

        /// <summary>
        /// The mode is ignored and the angular velocity changes at once, where Unity applies the
        /// torque in its next physics step; nothing here turns the transform by angularVelocity as
        /// Unity's simulation does.
        /// </summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            var v = angularVelocity + transform.rotation * torque * Time.fixedDeltaTime;
            angularVelocity = v.magnitude > maxAngularVelocity ? v * (maxAngularVelocity / v.magnitude) : v;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>Plays nothing: each Play and PlayOneShot writes a line in the speaker's place.</summary>
    public class AudioSource : Behaviour
    {
        double end;
        public AudioClip clip;
        public bool isPlaying => Engine.time < end;

        public void Play()
        {
            end = Engine.time + (clip ? clip.length : 0);
            Say(clip);
        }

        public void PlayOneShot(AudioClip clip) => Say(clip);
        void Say(AudioClip c) => Console.WriteLine($"{name} plays {(c ? c.name : "nothing")}");
    }

    /// <summary>
    /// The volume starts at 0 in this stub; Unity's starts at 1.
    /// </summary>
    public static class AudioListener { public static float volume; }

    /// <summary>Find gives only a shader that the host has made with new Shader(name).</summary>
    public class Shader : Object
    {
        internal static List<Shader> all = new List<Shader>();
        static Dictionary<string, int> ids = new Dictionary<string, int>();
        public Shader(string name) { this.name = name; all.Add(this); }
        public static Shader Find(string name) => all.FirstOrDefault(s => s && s.name == name);

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class Material : Object
    {
        Dictionary<int, float> floats = new Dictionary<int, float>();
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public float GetFloat(string name) => floats.GetValueOrDefault(Shader.PropertyToID(name));
    }

    public class Renderer : Component { public Material material; }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true from the first Play on; in Unity it turns false when the clip ends.
        /// </summary>
        public bool Play() => isPlaying = true;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);
    }

    public static class RenderSettings
    {
        public static float ambientIntensity;
        public static bool fog;
        public static Material skybox;
    }

    public static class QualitySettings
    {
        static int level;
        public static int masterTextureLimit, vSyncCount, antiAliasing;
        /// <summary>
        /// Only the index is stored, where Unity's SetQualityLevel also applies that level's
        /// settings, such as vSyncCount and antiAliasing.
        /// </summary>
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Screen
    {
        public static bool fullScreen;
        public static int width { get; private set; }
        public static int height { get; private set; }
        /// <summary>
        /// A fixed list of three 60 Hz modes, unlike Unity, which lists the display's own modes.
        /// </summary>
        public static Resolution[] resolutions => new[] { (800, 600), (1280, 720), (1920, 1080) }.Select(r => new Resolution { width = r.Item1, height = r.Item2, refreshRate = 60 }).ToArray();

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible;
    }

    public static class GUI
    {
        // The text typed this frame is taken in the Layout pass, as Unity takes it in the key's own event.
        public static string TextField(Rect position, string text) => Engine.textField = text + (Event.current.type == EventType.Layout ? Input.inputString : "");
    }

    public enum EventType { Layout, Repaint }

    public class Event
    {
        public static Event current { get; internal set; }
        public EventType type;
    }

    public class CanvasGroup : Behaviour
    {
        float value = 1;
        public float alpha { get => value; set => this.value = Mathf.Clamp01(value); }
    }

    public class RectTransform
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// The size comes from sizeDelta alone; in Unity, sizeDelta equals the rect's size only
        /// when the anchors meet at one point.
        /// </summary>
        public Rect rect => new Rect(0, 0, sizeDelta.x, sizeDelta.y);
    }
}
