// Plain stand-in for the Unity 4 engine (UnityEngine), which no registry serves: the built-in
// components and assets the game's scripts use, kept as data. Nothing is drawn, heard or
// simulated; the art is missing, so textures are blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    /// <summary>A material: its colour, textures, offsets, scales and floats by property name.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        /// <summary>
        /// Unity's Material(string) takes shader source text; here the string only becomes the
        /// material's name.
        /// </summary>
        public Material(string name)
        {
            this.name = name;
        }

        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            scales = new Dictionary<string, Vector2>(source.scales);
            floats = new Dictionary<string, float>(source.floats);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
        public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
        public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
        public Texture GetTexture(string propertyName) { Texture t; textures.TryGetValue(propertyName, out t); return t; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { Vector2 v; offsets.TryGetValue(propertyName, out v); return v; }
        public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
        public Vector2 GetTextureScale(string propertyName) { Vector2 v; return scales.TryGetValue(propertyName, out v) ? v : new Vector2(1, 1); }
        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        public float GetFloat(string propertyName) { float f; floats.TryGetValue(propertyName, out f); return f; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared;
        Material instance;

        /// <summary>The renderer's own copy of its material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (instance == null && shared != null) shared = instance = new Material(shared) { name = shared.name + " (Instance)" };
                return instance;
            }
            set { shared = instance = value; }
        }

        public Material sharedMaterial
        {
            get { return shared; }
            set { shared = value; instance = null; }
        }

        internal override void CopyFrom(Component source, Func<object, object> remap)
        {
            Renderer r = (Renderer)source;
            enabled = r.enabled;
            shared = r.shared;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Starts orthographic, whereas a new Unity camera uses perspective.
        /// </summary>
        public bool orthographic = true;
        public float orthographicSize = 5;

        float Aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        /// <summary>Orthographic: x and y across the view from 0 to 1, z the distance in front.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            // Always projects orthographically, even when orthographic is false, where Unity would
            // use a perspective projection.
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x / (2 * orthographicSize * Aspect) + 0.5f, local.y / (2 * orthographicSize) + 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 local = new Vector3((position.x - 0.5f) * 2 * orthographicSize * Aspect, (position.y - 0.5f) * 2 * orthographicSize, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        internal override void CopyFrom(Component source, Func<object, object> remap)
        {
            base.CopyFrom(source, remap);
            orthographic = ((Camera)source).orthographic;
            orthographicSize = ((Camera)source).orthographicSize;
        }
    }

    public class AnimationClip : Object
    {
        /// <summary>Set by the host: the clip's length in seconds.</summary>
        public float length;
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    /// <summary>A curve through its keys, straight between them and level past the ends.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public AnimationCurve() : this(new Keyframe[0])
        {
        }

        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, Mathf.InverseLerp(keys[i - 1].time, keys[i].time, time));
            return keys[keys.Length - 1].value;
        }
    }

    public class AnimationState
    {
        public bool enabled;
        public float speed = 1;
        public float time;
        internal float length;
    }

    /// <summary>Plays clips by name: a clip plays for its length (one frame when the host gave none).
    /// The default clip plays by itself when the object wakes, as Unity's Play Automatically.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        public bool playAutomatically = true;

        internal override void OnActivate()
        {
            if (clip == null || !playAutomatically) return;
            AddClip(clip, clip.name);
            Play(clip.name);
        }
        string playing;
        float endTime;
        int endFrame;

        public void AddClip(AnimationClip clip, string newName)
        {
            this[newName].length = clip.length;
        }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                // An unknown name creates a new state here, whereas Unity's indexer gives null for
                // a clip the component does not hold.
                if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
                return s;
            }
        }

        public bool Play(string animation)
        {
            Stop();
            // Any name plays and true is returned, whereas Unity returns false when no clip of
            // that name exists.
            AnimationState s = this[animation];
            s.enabled = true;
            s.time = 0;
            playing = animation;
            endTime = Time.time + s.length;
            endFrame = Scene.frame + 1;
            return true;
        }

        public void Stop()
        {
            if (playing != null) this[playing].enabled = false;
            playing = null;
        }

        public void Stop(string name)
        {
            if (playing == name) Stop();
        }

        public bool isPlaying
        {
            get
            {
                if (playing != null && Scene.frame > endFrame && Time.time >= endTime - 1e-4f) Stop();
                return playing != null;
            }
        }

        public bool IsPlaying(string name)
        {
            return isPlaying && playing == name;
        }

        internal override void CopyFrom(Component source, Func<object, object> remap)
        {
            base.CopyFrom(source, remap);
            clip = ((Animation)source).clip;
            playAutomatically = ((Animation)source).playAutomatically;
            foreach (KeyValuePair<string, AnimationState> s in ((Animation)source).states)
                this[s.Key].length = s.Value.length;
        }
    }

    public class AudioClip : Object
    {
        /// <summary>Set by the host: the clip's length in seconds.</summary>
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float endTime = -1;

        public void Play()
        {
            endTime = Time.time + (clip != null ? clip.length : 0);
        }

        public bool isPlaying
        {
            get { return endTime >= 0 && Time.time < endTime; }
        }

        internal override void CopyFrom(Component source, Func<object, object> remap)
        {
            base.CopyFrom(source, remap);
            clip = ((AudioSource)source).clip;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal override void CopyFrom(Component source, Func<object, object> remap)
        {
            enabled = ((Collider)source).enabled;
            isTrigger = ((Collider)source).isTrigger;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override void CopyFrom(Component source, Func<object, object> remap)
        {
            base.CopyFrom(source, remap);
            center = ((BoxCollider)source).center;
            size = ((BoxCollider)source).size;
        }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;

        internal override void CopyFrom(Component source, Func<object, object> remap)
        {
            velocity = ((Rigidbody)source).velocity;
            constraints = ((Rigidbody)source).constraints;
        }
    }

    /// <summary>Where a collision touched: given by the host with the collision.</summary>
    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts = new ContactPoint[0];

        public GameObject gameObject
        {
            get { return collider != null ? collider.gameObject : null; }
        }

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }
    }

    public static class Resources
    {
        /// <summary>The art is missing: every path gives a blank placeholder texture named by it.</summary>
        public static Object Load(string path)
        {
            // Unity's Resources.Load gives null for a path with no asset, but here every path
            // gives a texture.
            return new Texture2D { name = path };
        }

        /// <summary>
        /// Frees nothing and returns nothing, whereas Unity's version unloads unused assets and
        /// returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    [Serializable]
    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    [Serializable]
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public Vector2 contentOffset;
        public int fontSize;
    }

    public static class GUI
    {
        /// <summary>Nothing is drawn: the text is recorded for the frame, for the host to read.</summary>
        public static string TextArea(Rect position, string text, int maxLength, GUIStyle style)
        {
            if (text != null && text.Length > maxLength) text = text.Substring(0, maxLength);
            Scene.gui.Add(text);
            return text;
        }
    }

    public static class Gizmos
    {
        public static Color color;

        /// <summary>
        /// Draws nothing, whereas Unity draws the icon in the Scene view.
        /// </summary>
        public static void DrawIcon(Vector3 center, string name)
        {
        }

        public static void DrawIcon(Vector3 center, string name, bool allowScaling)
        {
        }
    }

    public static class RenderSettings
    {
        public static Color ambientLight;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only three keys, numbered from 0. Unity's KeyCode has many more, with Escape at 27 and F
        /// at 102, so numeric values differ.
        /// </summary>
        None,
        Escape,
        F,
    }
}
