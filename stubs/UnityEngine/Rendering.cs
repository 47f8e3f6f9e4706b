// Stand-in for the Unity engine: cameras, sprites, sound and the Animator. Nothing is drawn or
// heard: a sprite, font or clip is a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Font : Object { }

    public static class Screen
    {
        public const int width = 800, height = 600;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        // The first enabled camera tagged "MainCamera".
        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        // Orthographic: world units to pixels of a fixed screen centred on the camera.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float k = Screen.height / (2 * orthographicSize);
            return new Vector3((p.x - c.x) * k + Screen.width / 2f, (p.y - c.y) * k + Screen.height / 2f, p.z - c.z);
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class AudioSource : Behaviour
    {
        float level = 1;
        public bool isPlaying;
        public float volume { get => level; set => level = Math.Clamp(value, 0f, 1f); }
        public void Play() => isPlaying = true;
    }

    // Keeps its parameters and the state last played. What a clip's animation event does, the
    // scene gives as data (AddEvent): setting that trigger calls the method on this object once the
    // clip has run.
    public class Animator : Behaviour
    {
        Dictionary<int, bool> bools = new Dictionary<int, bool>();
        Dictionary<int, int> ints = new Dictionary<int, int>();
        Dictionary<int, (string method, float seconds)> events = new Dictionary<int, (string, float)>();
        [NonSerialized] HashSet<int> running = new HashSet<int>();
        public string state;

        public static int StringToHash(string name)
        {
            int hash = unchecked((int)2166136261);
            foreach (char c in name) hash = unchecked((hash ^ c) * 16777619);
            return hash;
        }

        public void AddEvent(string trigger, string method, float seconds) => events[StringToHash(trigger)] = (method, seconds);

        public void SetTrigger(int id)
        {
            bools[id] = true;
            if (events.TryGetValue(id, out var e) && running.Add(id)) Engine.StartCoroutine(this, Clip(id, e.method, e.seconds));
        }

        IEnumerator Clip(int id, string method, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            running.Remove(id);
            Engine.Send(gameObject, method, null);
        }

        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        public void SetBool(int id, bool value) => bools[id] = value;
        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public bool GetBool(int id) => bools.TryGetValue(id, out var v) && v;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public void SetInteger(int id, int value) => ints[id] = value;
        public void Play(string stateName) => state = stateName;
    }
}
