// Stand-in for the Unity engine: log, inspector attributes, silent assets and components (Sprite,
// AudioClip, AudioSource, Material, renderers), the camera and screenshots.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log(message == null ? "Null" : message.ToString());
        }

        public static void LogWarning(object message)
        {
            // Goes to the same log as Debug.Log with no warning level, unlike Unity, which marks
            // the entry as a warning.
            Log(message);
        }

        public static void LogError(object message)
        {
            // Logged as a plain message, unlike Unity, which marks the entry as an error.
            Log(message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public readonly string tooltip;

        public TooltipAttribute(string tooltip)
        {
            this.tooltip = tooltip;
        }
    }

    public sealed class Sprite : Object
    {
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class Material : Object
    {
        [SerializeField] Color m_Color = Color.white;

        /// <summary>
        /// Unity has no public parameterless constructor here; its new materials need a shader or a
        /// source material.
        /// </summary>
        public Material()
        {
        }

        public Material(Material source)
        {
            m_Color = source.m_Color;
            name = source.name;
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    /// Plays nothing; keeps the settings the scripts read.
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public void Play()
        {
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class Renderer : Component
    {
        [SerializeField] Material m_Material;
        Material instance;

        /// This renderer's own copy of its material, made on first use (as Unity does).
        public Material material
        {
            get
            {
                if (instance == null)
                {
                    instance = m_Material != null ? new Material(m_Material) : new Material();
                    instance.name = (m_Material != null ? m_Material.name : "Default-Material") + " (Instance)";
                }
                return instance;
            }
            set
            {
                m_Material = value;
                instance = value;
            }
        }
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }
    }

    public sealed class Camera : Behaviour
    {
        [SerializeField] bool m_Orthographic;
        [SerializeField] float m_OrthographicSize = 5f;
        [SerializeField] float m_FieldOfView = 60f;

        /// The first enabled camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.LiveObjects())
                {
                    if (go.m_Tag == "MainCamera" && go.activeInHierarchy && !go.pending)
                    {
                        Camera cam = go.GetComponent<Camera>();
                        if (cam != null && cam.enabled)
                        {
                            return cam;
                        }
                    }
                }
                return null;
            }
        }

        public bool orthographic
        {
            get { return m_Orthographic; }
            set { m_Orthographic = value; }
        }

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        /// Screen centre maps to the camera's position; screen x to its right, screen y to its up;
        /// half the screen height spans orthographicSize world units (for a perspective camera, the
        /// height visible at distance z); z moves along the camera's forward.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = m_Orthographic ? m_OrthographicSize : position.z * (float)Math.Tan(m_FieldOfView * Math.PI / 360.0);
            float unit = halfHeight / (Screen.height / 2f);
            Transform t = transform;
            return t.position
                + t.right * ((position.x - Screen.width / 2f) * unit)
                + t.up * ((position.y - Screen.height / 2f) * unit)
                + t.forward * position.z;
        }
    }

    public static class ScreenCapture
    {
        /// Like Unity on a phone: the file appears in persistentDataPath at the end of the frame.
        public static void CaptureScreenshot(string filename)
        {
            Engine.screenshots.Add(filename);
        }

        /// <summary>
        /// Writes a plain white 9 by 16 image instead of the rendered frame, unlike Unity, whose
        /// screenshot holds what was drawn at screen size.
        /// </summary>
        internal static void WriteBlankPng(string filename)
        {
            const int width = 9, height = 16;
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * 3];
                for (int i = 1; i < row.Length; i++)
                {
                    row[i] = 255;
                }
                for (int y = 0; y < height; y++)
                {
                    z.Write(row, 0, row.Length);
                }
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8;  // bit depth
            header[9] = 2;  // colour type RGB
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            string path = Path.Combine(Application.persistentDataPath, filename);
            File.WriteAllBytes(path, png.ToArray());
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] buf = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++)
            {
                buf[i] = (byte)type[i];
            }
            Array.Copy(data, 0, buf, 4, data.Length);
            byte[] n = new byte[4];
            BigEndian(n, 0, data.Length);
            s.Write(n, 0, 4);
            s.Write(buf, 0, buf.Length);
            BigEndian(n, 0, (int)Crc(buf));
            s.Write(n, 0, 4);
        }

        static void BigEndian(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static uint Crc(byte[] data)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                c ^= b;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }
            }
            return c ^ 0xFFFFFFFF;
        }
    }
}
