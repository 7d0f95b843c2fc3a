// Stand-in for the Unity engine (UnityEngine): values, textures with a real PNG encoder, assets,
// input and settings. No renderer, no audio device: the screen stays blank and sounds are logged.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0f);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3 (0f, 0f, 0f);
		public static readonly Vector3 one = new Vector3 (1f, 1f, 1f);

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public override string ToString ()
		{
			return string.Format ("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Rect
	{
		/// <summary>
		/// The arguments are dropped, so every Rect here is empty, unlike Unity, which stores
		/// position and size.
		/// </summary>
		public Rect (float x, float y, float width, float height)
		{
		}
	}

	public class Texture2D : Object
	{
		public readonly int width, height;
		private byte[] m_Pixels;

		public Texture2D (int width, int height)
		{
			this.width = width;
			this.height = height;
			m_Pixels = new byte[width * height * 4];
		}

		// The stand-in never draws the screen, so what is read is blank.
		public void ReadPixels (Rect source, int destX, int destY)
		{
			Array.Clear (m_Pixels);
		}

		public void Apply ()
		{
		}

		// An 8-bit RGBA PNG: signature, IHDR, one zlib IDAT of unfiltered rows, IEND.
		public byte[] EncodeToPNG ()
		{
			MemoryStream rows = new MemoryStream ();
			using (ZLibStream zlib = new ZLibStream (rows, CompressionLevel.Optimal, true)) {
				for (int y = 0; y < height; y++) {
					zlib.WriteByte (0);
					zlib.Write (m_Pixels, y * width * 4, width * 4);
				}
			}
			byte[] header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian (header, width);
			BinaryPrimitives.WriteInt32BigEndian (header.AsSpan (4), height);
			header [8] = 8;
			header [9] = 6;
			MemoryStream png = new MemoryStream ();
			png.Write (new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			WriteChunk (png, "IHDR", header);
			WriteChunk (png, "IDAT", rows.ToArray ());
			WriteChunk (png, "IEND", new byte[0]);
			return png.ToArray ();
		}

		private static void WriteChunk (Stream png, string type, byte[] data)
		{
			byte[] body = Encoding.ASCII.GetBytes (type).Concat (data).ToArray ();
			byte[] number = new byte[4];
			BinaryPrimitives.WriteInt32BigEndian (number, data.Length);
			png.Write (number);
			png.Write (body);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body) {
				crc ^= b;
				for (int k = 0; k < 8; k++) {
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
				}
			}
			BinaryPrimitives.WriteUInt32BigEndian (number, ~crc);
			png.Write (number);
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;

		/// <summary>
		/// The rect and pivot are ignored, and the sprite only keeps the texture, unlike Unity,
		/// which uses both.
		/// </summary>
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture };
		}
	}

	public class Camera : Behaviour
	{
		// Screen pixels map one to one on world units.
		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			return position;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed, unlike Unity, which reports the real display.
		/// </summary>
		public const int width = 1024, height = 768;
	}

	public static class Application
	{
		internal static string s_DataFolder;

		public static string persistentDataPath {
			get { return Directory.CreateDirectory (Path.Combine (s_DataFolder, "persistent")).FullName; }
		}

		public static string temporaryCachePath {
			get { return Directory.CreateDirectory (Path.Combine (s_DataFolder, "cache")).FullName; }
		}
	}

	public static class Random
	{
		private static System.Random s_Random = new System.Random ();

		public static int Range (int min, int max)
		{
			return s_Random.Next (min, max);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> s_Assets = new Dictionary<string, Object> ();

		// What the host registered under the path; anything else is missing art, a blank
		// placeholder named after the path.
		public static T Load<T> (string path) where T : Object
		{
			// Unity returns null for a path with no asset; this stub makes the placeholder
			// instead, so a load never fails.
			if (!s_Assets.ContainsKey (path)) {
				s_Assets [path] = typeof(T) == typeof(GameObject) ? new GameObject (path, false) : Activator.CreateInstance<T> ();
				s_Assets [path].name = path;
			}
			return (T)s_Assets [path];
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position)
		{
			Debug.Log ("Sound: " + clip.name);
		}
	}

	public class Animator : Behaviour
	{
		internal string m_State;

		public void Play (string stateName)
		{
			m_State = stateName;
		}
	}

	public class ParticleSystem : Behaviour
	{
		internal bool m_Playing;

		public void Play ()
		{
			m_Playing = true;
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		internal static bool s_Back;

		public static bool GetKeyDown (KeyCode key)
		{
			return key == KeyCode.Escape && s_Back;
		}
	}

	// Each key is kept as a file in the host's data folder.
	public static class PlayerPrefs
	{
		public static int GetInt (string key, int defaultValue)
		{
			string path = Path.Combine (Application.s_DataFolder, key);
			return File.Exists (path) ? int.Parse (File.ReadAllText (path)) : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			File.WriteAllText (Path.Combine (Application.s_DataFolder, key), value.ToString ());
		}
	}
}
