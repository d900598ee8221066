// Stand-in for the Unity engine's built-in components and assets: renderers, TextMesh, Animator,
// Camera, colliders, particles, audio, and the Sprite, Material, Font, TextAsset and AudioClip
// assets. Nothing is drawn or played: each keeps the state the game sets so the host can show it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
        public float lineSpacing = 1f;
    }

    /// <summary>
    /// Records the triggers and bools the game sets. The host can attach a callback to a trigger,
    /// run after a delay, as an animation event would be; copies of a prefab share its events, as
    /// they share its animations.
    /// </summary>
    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        List<AnimationEvent> events = new List<AnimationEvent>();

        class AnimationEvent
        {
            public string trigger;
            public float delay;
            public Action<Animator> action;
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            foreach (AnimationEvent e in events)
            {
                if (e.trigger == name) Engine.Schedule(e.delay, this, () => e.action(this));
            }
        }

        public void SetBool(string name, bool value) { bools[name] = value; }

        /// <summary>Host side: calls the action the given seconds after each SetTrigger(trigger).</summary>
        public void AddAnimationEvent(string trigger, float delay, Action<Animator> action)
        {
            events.Add(new AnimationEvent { trigger = trigger, delay = delay, action = action });
        }
    }

    public class Camera : Behaviour
    {
        public float aspect = 9f / 16f;
        public float orthographicSize = 5f;

        /// <summary>The enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects())
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled) return camera;
                }
                return null;
            }
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }

    public class ParticleSystem : Component
    {
        public void Stop() { }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>There is no speaker here: the sound is printed with the volume it would have.</summary>
        public void PlayOneShot(AudioClip audioClip)
        {
            if (audioClip != null) Engine.Log("[sound] " + audioClip.name + " (volume " + AudioListener.volume.ToString("0.##") + ")");
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class Sprite : Object { }

    public class Material : Object { }

    public class Font : Object { }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public string text = "";
        public override string ToString() { return text; }
    }
}
