// Stand-in of Unity's renderers, materials, textures, sprites and meshes for the headless build: they keep what is set; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        public int sortingOrder;
        [NonSerialized] Material owned;
        [NonSerialized] bool visible;

        /// <summary>This renderer's own copy of its material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (owned == null || sharedMaterial != owned)
                {
                    owned = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
                    sharedMaterial = owned;
                }
                return owned;
            }
            set { sharedMaterial = value; owned = null; }
        }

        public bool isVisible => visible;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        static List<Renderer> seen = new();

        /// <summary>
        /// Called once a frame before LateUpdate: a renderer whose bounds come into the main camera's view gets
        /// OnBecameVisible on its GameObject, and OnBecameInvisible when they leave it or it stops rendering.
        /// </summary>
        internal static void VisibilityPass()
        {
            // Unity counts a renderer as visible to any camera, the scene view and shadows
            // included, against the real frustum; here only Camera.main's orthographic rectangle
            // counts, even for a perspective camera.
            var cam = Camera.main;
            var now = new List<Renderer>();
            var nowSet = new HashSet<Renderer>(ReferenceEqualityComparer.Instance);
            if (cam != null)
            {
                float halfH = cam.orthographicSize, halfW = halfH * cam.aspect;
                Vector2 c = cam.transform.position;
                foreach (var r in Object.FindObjectsOfType<Renderer>())
                {
                    if (!r.enabled) continue;
                    var b = r.bounds;
                    Vector3 lo = b.min, hi = b.max;
                    if (hi.x < c.x - halfW || lo.x > c.x + halfW || hi.y < c.y - halfH || lo.y > c.y + halfH) continue;
                    now.Add(r);
                    nowSet.Add(r);
                    if (!r.visible)
                    {
                        r.visible = true;
                        r.gameObject.SendMessage("OnBecameVisible", null, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            foreach (var r in seen)
            {
                if (!r.visible || nowSet.Contains(r)) continue;
                r.visible = false;
                if (r != null && r.gameObject.activeInHierarchy)
                    r.gameObject.SendMessage("OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
            }
            seen = now;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Vector2 size = new Vector2(1, 1);

        // The sprite's box: size around the transform's position, scaled.
        public override Bounds bounds
        {
            get
            {
                // Unity takes sprite bounds from the sprite's own rectangle and pivot and follows
                // rotation; here they come from the size field alone, centred on the position and
                // unrotated.
                var s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }
    }

    public class LineRenderer : Renderer
    {
        public float startWidth = 1, endWidth = 1;
        Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, Math.Max(0, value));
        }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
        public void SetPositions(Vector3[] values) => Array.Copy(values, positions, Math.Min(values.Length, positions.Length));

        public override Bounds bounds
        {
            get
            {
                if (positions.Length == 0) return base.bounds;
                var b = new Bounds(positions[0], Vector3.zero);
                foreach (var p in positions) b.Encapsulate(p);
                return b;
            }
        }
    }

    /// <summary>Shader properties are kept by name; texture scales default to (1, 1).</summary>
    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new();
        readonly Dictionary<string, Vector4> vectors = new();
        readonly Dictionary<string, Vector2> scales = new();
        readonly Dictionary<string, Vector2> offsets = new();

        internal Material() { name = "Default-Material"; }
        public Material(Material source)
        {
            name = source.name + " (Instance)";
            floats = new Dictionary<string, float>(source.floats);
            vectors = new Dictionary<string, Vector4>(source.vectors);
            scales = new Dictionary<string, Vector2>(source.scales);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
        public void SetVector(string name, Vector4 value) => vectors[name] = value;
        public Vector4 GetVector(string name) => vectors.TryGetValue(name, out var v) ? v : default;
        public void SetTextureScale(string name, Vector2 value) => scales[name] = value;
        public Vector2 GetTextureScale(string name) => scales.TryGetValue(name, out var v) ? v : new Vector2(1, 1);
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var v) ? v : default;
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public enum TextureFormat { RGBA32 = 4 }

    /// <summary>Pixels are kept; Apply uploads nothing.</summary>
    public class Texture2D : Texture
    {
        readonly Color[] pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
        /// <summary>
        /// Unity's GetPixel clamps or repeats coordinates outside the texture by its wrap mode;
        /// here an x past the width reads the next row and an index beyond the array throws.
        /// </summary>
        public Color GetPixel(int x, int y) => pixels[y * width + x];
        public void SetPixels(Color[] colors) => Array.Copy(colors, pixels, pixels.Length);
        public void Apply() { }
    }

    /// <summary>A blank placeholder: the build carries no images.</summary>
    public class Sprite : Object { }

    /// <summary>A placeholder: the build carries no meshes.</summary>
    public class Mesh : Object { }
}
