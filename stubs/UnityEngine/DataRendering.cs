// Stand-in for Unity's renderers, materials, shaders, textures and cameras: they hold values, nothing is drawn (headless; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> Found = new Dictionary<string, Shader>();

        private Shader()
        {
        }

        public static Shader Find(string name)
        {
            Shader Result;
            // Any name gives a shader here, created and cached on first request; Unity returns
            // null for a shader it cannot find.
            if (!Found.TryGetValue(name, out Result) || Result == null)
            {
                Result = new Shader();
                Result.name = name;
                Found[name] = Result;
            }
            return Result;
        }
    }

    public class Material : Object
    {
        /// <summary>
        /// These names count as present on every material whatever its shader; in Unity,
        /// HasProperty depends on the properties the shader declares.
        /// </summary>
        private static readonly HashSet<string> CommonProperties = new HashSet<string> { "_Color", "_MainTex", "_Lighting" };

        private Dictionary<string, float> Floats = new Dictionary<string, float>();
        private Dictionary<string, Color> Colors = new Dictionary<string, Color>();
        private Dictionary<string, Texture> Textures = new Dictionary<string, Texture>();
        private Dictionary<string, Vector2> Offsets = new Dictionary<string, Vector2>();
        private Dictionary<string, Vector2> Scales = new Dictionary<string, Vector2>();

        internal Renderer Owner;

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;

        public Material() : this(Shader.Find("Standard"))
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
            name = string.Empty;
        }

        public Material(Material source)
        {
            shader = source.shader;
            renderQueue = source.renderQueue;
            name = source.name;
            Floats = new Dictionary<string, float>(source.Floats);
            Colors = new Dictionary<string, Color>(source.Colors);
            Textures = new Dictionary<string, Texture>(source.Textures);
            Offsets = new Dictionary<string, Vector2>(source.Offsets);
            Scales = new Dictionary<string, Vector2>(source.Scales);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset("_MainTex"); }
            set { SetTextureOffset("_MainTex", value); }
        }

        public bool HasProperty(string propertyName)
        {
            return CommonProperties.Contains(propertyName) || Floats.ContainsKey(propertyName) || Colors.ContainsKey(propertyName)
                || Textures.ContainsKey(propertyName) || Offsets.ContainsKey(propertyName) || Scales.ContainsKey(propertyName);
        }

        public void SetFloat(string propertyName, float value) { Floats[propertyName] = value; }
        /// <summary>
        /// Unset values fall back to fixed defaults (0, white, null, zero) rather than to the
        /// defaults the shader declares, as in Unity.
        /// </summary>
        public float GetFloat(string propertyName) { float Value; return Floats.TryGetValue(propertyName, out Value) ? Value : 0f; }
        public void SetColor(string propertyName, Color value) { Colors[propertyName] = value; }
        public Color GetColor(string propertyName) { Color Value; return Colors.TryGetValue(propertyName, out Value) ? Value : Color.white; }
        public void SetTexture(string propertyName, Texture value) { Textures[propertyName] = value; }
        public Texture GetTexture(string propertyName) { Texture Value; return Textures.TryGetValue(propertyName, out Value) ? Value : null; }
        public void SetTextureOffset(string propertyName, Vector2 value) { Offsets[propertyName] = value; }
        public Vector2 GetTextureOffset(string propertyName) { Vector2 Value; return Offsets.TryGetValue(propertyName, out Value) ? Value : Vector2.zero; }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() : this(2, 2)
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Cubemap : Texture
    {
    }

    // `material` gives this renderer its own copy of the shared material on first use.
    public class Renderer : Component
    {
        private Material[] Shared = new Material[0];

        public bool enabled { get; set; } = true;

        public bool isVisible
        {
            // Visible whenever enabled and active here; Unity's isVisible is true only when some
            // camera actually renders the object.
            get { return enabled && gameObject != null && gameObject.activeInHierarchy; }
        }

        public Material sharedMaterial
        {
            get { return Shared.Length > 0 ? Shared[0] : null; }
            set { SetAt(0, value); }
        }

        public Material material
        {
            get { return Own(0); }
            set
            {
                SetAt(0, value);
                if (value != null)
                {
                    value.Owner = this;
                }
            }
        }

        private Material Own(int Index)
        {
            Material Current = Index < Shared.Length ? Shared[Index] : null;
            if (Current != null && Current.Owner == this)
            {
                return Current;
            }
            Material Copy = Current == null ? new Material() : new Material(Current);
            Copy.name = (Current == null ? "Default-Material" : Current.name) + " (Instance)";
            Copy.Owner = this;
            SetAt(Index, Copy);
            return Copy;
        }

        private void SetAt(int Index, Material Mat)
        {
            Material[] Next = new Material[Math.Max(Shared.Length, Index + 1)];
            Array.Copy(Shared, Next, Shared.Length);
            Next[Index] = Mat;
            Shared = Next;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class ReflectionProbe : Behaviour
    {
    }

    // A plain perspective (or orthographic) projection onto the Screen stand-in's size.
    public class Camera : Behaviour
    {
        private float[] CullDistances = new float[32];
        private float AspectOverride = -1f;

        public float fieldOfView { get; set; } = 60f;
        public float farClipPlane { get; set; } = 1000f;
        public int cullingMask { get; set; } = -1;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        /// <summary>
        /// Pixel size is always the whole Screen size here; Unity's follows the camera's viewport
        /// rect.
        /// </summary>
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        public float aspect
        {
            get { return AspectOverride > 0f ? AspectOverride : (float)pixelWidth / pixelHeight; }
            set { AspectOverride = value; }
        }

        public float[] layerCullDistances
        {
            get { return (float[])CullDistances.Clone(); }
            set
            {
                CullDistances = new float[32];
                Array.Copy(value, CullDistances, Math.Min(32, value.Length));
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 Local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float HalfHeight = orthographic ? orthographicSize : Local.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector3(Local.x / (HalfHeight * aspect) * 0.5f + 0.5f, Local.y / HalfHeight * 0.5f + 0.5f, Local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float HalfHeight = orthographic ? orthographicSize : position.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 Local = new Vector3((position.x - 0.5f) * 2f * HalfHeight * aspect, (position.y - 0.5f) * 2f * HalfHeight, position.z);
            return transform.position + transform.rotation * Local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z);
        }

        public bool RenderToCubemap(Cubemap cubemap)
        {
            // True for any non-null cubemap without touching its faces; Unity returns false when
            // rendering fails.
            return cubemap != null;
        }
    }
}
