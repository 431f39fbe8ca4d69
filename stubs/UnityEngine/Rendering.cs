// Stand-in for Unity's camera, rendering and sound: nothing is drawn or heard. Sprites and clips
// carry a name (a sprite also its size), an orthographic camera maps viewport, screen and world,
// an Animator records what it was told to play, and a played sound's name is written out.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public Color backgroundColor { get; set; }

		/// <summary>
		/// Returns the first enabled Camera whatever its tag, where Unity returns the first enabled
		/// one tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); }
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			float halfWidth = orthographicSize * Screen.width / Screen.height;
			return new Vector3(p.x + (position.x * 2f - 1f) * halfWidth, p.y + (position.y * 2f - 1f) * orthographicSize, p.z + position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			float halfWidth = orthographicSize * Screen.width / Screen.height;
			return new Vector3(((position.x - p.x) / halfWidth + 1f) / 2f * Screen.width, ((position.y - p.y) / orthographicSize + 1f) / 2f * Screen.height, position.z - p.z);
		}

		internal Rect ViewRect()
		{
			Vector3 min = ViewportToWorldPoint(Vector3.zero), max = ViewportToWorldPoint(Vector3.one);
			return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
		}
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 min
		{
			get { return center - size * 0.5f; }
		}

		public Vector3 max
		{
			get { return center + size * 0.5f; }
		}
	}

	public class Texture : Object
	{
	}

	public enum TextureFormat
	{
		RGB24 = 3
	}

	public sealed class Texture2D : Texture
	{
		readonly int width, height;
		readonly byte[] pixels;

		/// <summary>
		/// The format and mip-chain arguments are ignored and every texture keeps three bytes per
		/// pixel, where Unity honours the requested format and can build mipmaps.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		/// <summary>Nothing renders here, so the pixels read stay blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			WriteBigEndian(header, 0, (uint)width);
			WriteBigEndian(header, 4, (uint)height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			{
				for (int y = 0; y < height; y++)
				{
					z.WriteByte(0);
					z.Write(pixels, (height - 1 - y) * width * 3, width * 3);
				}
			}
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream png, string type, byte[] data)
		{
			byte[] head = new byte[8];
			WriteBigEndian(head, 0, (uint)data.Length);
			System.Text.Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in head.Skip(4).Concat(data))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
				{
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			byte[] tail = new byte[4];
			WriteBigEndian(tail, 0, ~crc);
			png.Write(head);
			png.Write(data);
			png.Write(tail);
		}

		static void WriteBigEndian(byte[] buffer, int offset, uint value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}
	}

	public sealed class Sprite : Object
	{
		public Rect rect { get; private set; }
		public float pixelsPerUnit { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { rect = rect, pixelsPerUnit = 100f };
		}
	}

	public sealed class Material : Object
	{
		public Texture mainTexture { get; set; }

		public Material(Material source)
		{
			mainTexture = source?.mainTexture;
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; } = new Material(null);

		/// <summary>
		/// A plain Renderer has zero-size bounds at its position here, unlike Unity, whose bounds
		/// cover what is rendered.
		/// </summary>
		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.localScale;
				return sprite == null ? base.bounds : new Bounds(transform.position, new Vector3(Math.Abs(sprite.rect.width / sprite.pixelsPerUnit * s.x), Math.Abs(sprite.rect.height / sprite.pixelsPerUnit * s.y), 0f));
			}
		}
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; }
	}

	public sealed class Animator : Behaviour
	{
		internal string state;
		internal readonly System.Collections.Generic.Dictionary<string, Events.UnityAction> clips = new System.Collections.Generic.Dictionary<string, Events.UnityAction>();

		public static int StringToHash(string name)
		{
			int hash = 17;
			foreach (char c in name)
			{
				hash = hash * 31 + c;
			}
			return hash;
		}

		public void Play(string stateName)
		{
			state = stateName;
			Animate(stateName);
		}

		public void SetTrigger(string name)
		{
			Animate(name);
		}

		void Animate(string name)
		{
			if (clips.TryGetValue(name, out Events.UnityAction clip))
			{
				clip();
			}
		}

		/// <summary>
		/// Does nothing, where Unity sets the trigger parameter with this hash; only the string
		/// overload can run a clip stored in clips.
		/// </summary>
		public void SetTrigger(int id)
		{
		}
	}

	public sealed class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name };
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public bool playOnAwake { get; set; } = true;
		public bool mute { get; set; }

		public void PlayOneShot(AudioClip clip)
		{
			if (!mute && clip != null)
			{
				Console.WriteLine("sound: " + clip.name);
			}
		}
	}
}
