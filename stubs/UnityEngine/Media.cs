// Plain stand-in for the Unity engine, not the engine: renderers, meshes, materials, textures, animation and sound keep their values; nothing is drawn, animated or played.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private bool isEnabled = true;
        private Material[] mats = new Material[0];

        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }

        public Material sharedMaterial
        {
            get { return mats.Length > 0 ? mats[0] : null; }
            set { mats = new[] { value }; }
        }

        /// <summary>The renderer's own material: a shared one is copied the first time it is read, as the engine does.</summary>
        public Material material { get { return materials.Length > 0 ? mats[0] : null; } }

        /// <summary>The renderer's own materials (shared ones copied on first read); setting keeps the given ones.</summary>
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < mats.Length; i++)
                    if (mats[i] != null && !mats[i].instance) mats[i] = new Material(mats[i]) { instance = true };
                return (Material[])mats.Clone();
            }
            set { mats = (Material[])value.Clone(); }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public struct BoneWeight
    {
        public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
        public float weight0, weight1, weight2, weight3;
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    /// <summary>Arrays are copied in and out, as the engine does.</summary>
    public class Mesh : Object
    {
        private Vector3[] verts = new Vector3[0];
        private Vector2[] uvs = new Vector2[0];
        private int[] tris = new int[0];
        private BoneWeight[] weights = new BoneWeight[0];
        private Matrix4x4[] poses = new Matrix4x4[0];

        public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = (Vector2[])value.Clone(); } }
        public int[] triangles { get { return (int[])tris.Clone(); } set { tris = (int[])value.Clone(); } }
        public BoneWeight[] boneWeights { get { return (BoneWeight[])weights.Clone(); } set { weights = (BoneWeight[])value.Clone(); } }
        public Matrix4x4[] bindposes { get { return (Matrix4x4[])poses.Clone(); } set { poses = (Matrix4x4[])value.Clone(); } }

        public int vertexCount { get { return verts.Length; } }
        public int subMeshCount { get { return 1; } }

        /// <summary>
        /// Makes this mesh the meshes one after another: vertices (through each instance's matrix when
        /// useMatrices), uvs (zero where a mesh has none) and triangles (indices moved past the vertices before them).
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            List<Vector3> newVerts = new List<Vector3>();
            List<Vector2> newUvs = new List<Vector2>();
            List<int> newTris = new List<int>();
            foreach (CombineInstance ci in combine)
            {
                Mesh m = ci.mesh;
                int offset = newVerts.Count;
                for (int i = 0; i < m.verts.Length; i++)
                {
                    newVerts.Add(useMatrices ? ci.transform.MultiplyPoint3x4(m.verts[i]) : m.verts[i]);
                    newUvs.Add(i < m.uvs.Length ? m.uvs[i] : new Vector2());
                }
                foreach (int index in m.tris) newTris.Add(index + offset);
            }
            verts = newVerts.ToArray();
            uvs = newUvs.ToArray();
            tris = newTris.ToArray();
        }

        public void RecalculateBounds() { } // no bounds are kept: nothing reads them
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        /// <summary>For the host: a shader that Find returns under this name from then on.</summary>
        public Shader(string name)
        {
            this.name = name;
            shaders[name] = this;
        }

        public static Shader Find(string name)
        {
            Shader found;
            return shaders.TryGetValue(name, out found) ? found : new Shader(name);
        }
    }

    public class Material : Object
    {
        internal bool instance;

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            mainTexture = source.mainTexture;
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// <summary>Pixels are RGBA bytes, row y = 0 at the bottom; a new texture is transparent black.</summary>
    public class Texture2D : Texture
    {
        private byte[] rgba;

        public Texture2D(int width, int height) { Resize(width, height); }

        private void Resize(int w, int h)
        {
            width = w;
            height = h;
            rgba = new byte[w * h * 4];
        }

        /// <summary>For the host.</summary>
        public void SetPixel(int x, int y, byte r, byte g, byte b, byte a)
        {
            int i = (y * width + x) * 4;
            rgba[i] = r;
            rgba[i + 1] = g;
            rgba[i + 2] = b;
            rgba[i + 3] = a;
        }

        public byte[] EncodeToPNG()
        {
            // PNG rows run top to bottom.
            byte[] flipped = new byte[rgba.Length];
            int row = width * 4;
            for (int y = 0; y < height; y++) Array.Copy(rgba, y * row, flipped, (height - 1 - y) * row, row);
            using (MemoryStream png = new MemoryStream())
            {
                new ImageWriter().WritePng(flipped, width, height, ColorComponents.RedGreenBlueAlpha, png);
                return png.ToArray();
            }
        }

        /// <summary>
        /// Lays the textures in a row, left to right with padding between, resizes this texture to hold
        /// them (bottom-aligned) and returns each one's rectangle in 0..1 of the new size.
        /// </summary>
        public Rect[] PackTextures(Texture2D[] textures, int padding)
        {
            if (textures.Length == 0) return new Rect[0];
            int w = padding * (textures.Length - 1), h = 0;
            foreach (Texture2D t in textures)
            {
                w += t.width;
                h = Math.Max(h, t.height);
            }
            Resize(w, h);
            Rect[] rects = new Rect[textures.Length];
            int left = 0;
            for (int i = 0; i < textures.Length; i++)
            {
                Texture2D t = textures[i];
                for (int y = 0; y < t.height; y++)
                    Array.Copy(t.rgba, y * t.width * 4, rgba, (y * w + left) * 4, t.width * 4);
                rects[i] = new Rect((float)left / w, 0, (float)t.width / w, (float)t.height / h);
                left += t.width + padding;
            }
            return rects;
        }
    }

    public class AnimationClip : Object { }

    public class AnimationState
    {
        internal AnimationState(string name) { this.name = name; }

        public string name { get; private set; }
        public float speed { get; set; } = 1;
        /// <summary>Whether it plays (nothing moves).</summary>
        public bool enabled { get; internal set; }
    }

    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                return states.TryGetValue(name, out state) ? state : null;
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState state in states.Values)
                    if (state.enabled) return true;
                return false;
            }
        }

        /// <summary>For the host.</summary>
        public void AddClip(AnimationClip clip, string name) { states[name] = new AnimationState(name); }

        public bool Play(string name) { return PlayQueued(name) != null; }

        public AnimationState PlayQueued(string name)
        {
            AnimationState state = this[name];
            if (state != null) state.enabled = true;
            return state;
        }

        public void Stop(string name)
        {
            AnimationState state = this[name];
            if (state != null) state.enabled = false;
        }
    }

    /// <summary>Keeps the parameters set on it.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
    }

    public class AudioClip : Object
    {
        /// <summary>For the host: a silent clip of the given length in seconds.</summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; private set; }
    }

    public class AudioSource : Behaviour
    {
        private float playedAt = float.NegativeInfinity;

        public AudioClip clip { get; set; }

        public void Play() { if (clip != null) playedAt = Time.time; }

        /// <summary>From Play until the clip's length of game time has passed.</summary>
        public bool isPlaying { get { return clip != null && Time.time < playedAt + clip.length - 1e-4f; } }
    }

    public class ParticleSystem : Component
    {
        public float emissionRate { get; set; } = 10;
        public bool enableEmission { get; set; } = true;
    }
}

// Plain stand-in for the Standard Assets image effect: it does nothing here.
public class Blur : UnityEngine.MonoBehaviour { }
