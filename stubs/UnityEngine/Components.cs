// Stand-in for Unity's built-in components (colliders, Rigidbody, audio, Animator, Animation) and Texture2D: no physics, sound or rendering; they keep the state the scripts set so it can be read back.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
    }

    // Made by the host for a collision message; there is no collision detection.
    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; private set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public bool freezeRotation { get; set; }
        public float mass { get; set; } = 1;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public RigidbodyConstraints constraints { get; set; }

        // A force acts for one physics step, as ForceMode.Force does.
        public void AddForce(Vector3 force) { if (!isKinematic) velocity = velocity + force / mass * Time.fixedDeltaTime; }
        public void AddRelativeForce(Vector3 force) { AddForce(transform.rotation * force); }
        /// <summary>
        /// Torque is divided by mass here; Unity divides it by the body's inertia tensor.
        /// </summary>
        public void AddTorque(Vector3 torque) { if (!isKinematic) angularVelocity = angularVelocity + torque / mass * Time.fixedDeltaTime; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, even for a clip that does not loop, which in Unity
        /// stops by itself at its end.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
    }

    // Parameters as set; a trigger reads back as a true bool, as in Unity.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// A trigger stays true here until SetBool clears it, where Unity resets it once a
        /// transition uses it.
        /// </summary>
        public void SetTrigger(string name) { bools[name] = true; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0; }
    }

    public class AnimationState
    {
        public float speed { get; set; } = 1;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public readonly List<string> queued = new List<string>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
                return s;
            }
        }

        public void CrossFadeQueued(string animation) { queued.Add(animation); }
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }

    // Blank pixels: there is no renderer to read from.
    public class Texture2D : Object
    {
        byte[] pixels;

        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        /// <summary>
        /// format and mipmap are ignored: every texture keeps four bytes a pixel.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int i = 3; i < pixels.Length; i += 4) pixels[i] = 255;
        }

        public byte[] EncodeToPNG()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
                return stream.ToArray();
            }
        }

        public bool LoadImage(byte[] data)
        {
            StbImageSharp.ImageResult image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            width = image.Width;
            height = image.Height;
            pixels = image.Data;
            return true;
        }
    }
}
