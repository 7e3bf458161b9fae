// Stand-in for Unity's camera, textures, materials, sprites, fonts and GUI styles (UnityEngine).
// Nothing is drawn; Texture2D.EncodeToPNG writes a real blank PNG. Not Unity's code.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 3.75f;
		public RenderTexture targetTexture;

		/// <summary>
		/// Render draws nothing here, unlike Unity, which renders the camera into its
		/// targetTexture.
		/// </summary>
		public void Render() { }

		float PixelsPerUnit { get { return Screen.height / (2f * orthographicSize); } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// ReadPixels copies nothing here, unlike Unity, which reads from the active render target.
		/// So what EncodeToPNG writes never depends on any rendering.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }

		// An all-black RGB PNG of the texture's size.
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			{
				var row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			var ihdr = new MemoryStream();
			WriteBE(ihdr, (uint)width); WriteBE(ihdr, (uint)height);
			ihdr.Write(new byte[] { 8, 2, 0, 0, 0 }, 0, 5);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			Chunk(png, "IHDR", ihdr.ToArray());
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteBE(Stream s, uint v)
		{
			s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4);
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			var body = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
			data.CopyTo(body, 4);
			uint crc = 0xFFFFFFFF;
			foreach (var b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			WriteBE(s, (uint)data.Length);
			s.Write(body, 0, body.Length);
			WriteBE(s, ~crc);
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Material() { }
		public void SetFloat(string name, float value) { floats[name] = value; }
	}

	public class Font : Object
	{
		public bool dynamic = true;
	}

	public enum FontStyle { Normal }

	public enum TextAnchor { MiddleCenter }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
	}
}
