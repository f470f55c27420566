using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MP3FileDB.Tests
{
	/// <summary>
	/// Writes small MP3 files with ID3 tags built byte by byte, in a temporary folder per test.
	/// </summary>
	public static class TagFiles
	{
		public static readonly byte[] Audio = { 0xFF, 0xFB, 0x90, 0x64, 1, 2, 3, 4, 5, 6, 7, 8 };

		public static string NewFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "mp3db-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		public static string Write(string dir, string name, params byte[][] parts)
		{
			var all = new List<byte>();
			foreach (byte[] part in parts)
				all.AddRange(part);
			string path = Path.Combine(dir, name);
			File.WriteAllBytes(path, all.ToArray());
			return path;
		}

		/// <summary>128-byte v1 block; a track above zero makes it v1.1.</summary>
		public static byte[] V1(string title, string artist, string album, string year, string comment, byte genre, byte track = 0)
		{
			var b = new List<byte>(Encoding.ASCII.GetBytes("TAG"));
			b.AddRange(Fixed(title, 30));
			b.AddRange(Fixed(artist, 30));
			b.AddRange(Fixed(album, 30));
			b.AddRange(Fixed(year, 4));
			byte[] comm = Fixed(comment, 30);
			if (track > 0)
			{
				comm[28] = 0;
				comm[29] = track;
			}
			b.AddRange(comm);
			b.Add(genre);
			return b.ToArray();
		}

		/// <summary>A v2 tag of the given major version whose frames are (id, text) pairs, then padding.</summary>
		public static byte[] V2(byte major, int padding, params string[] frames)
		{
			var body = new List<byte>();
			for (int i = 0; i < frames.Length; i += 2)
				body.AddRange(major == 2 ? Frame22(frames[i], frames[i + 1]) : Frame23(major, frames[i], frames[i + 1]));
			body.AddRange(new byte[padding]);
			var tag = new List<byte>(Encoding.ASCII.GetBytes("ID3"));
			tag.Add(major);
			tag.Add(0);
			tag.Add(0);
			tag.AddRange(Size(body.Count, 4, 7));
			tag.AddRange(body);
			return tag.ToArray();
		}

		static byte[] Payload(string id, string text)
		{
			var data = new List<byte> { 0 };
			if (id.StartsWith("COM"))
			{
				data.AddRange(Encoding.ASCII.GetBytes("eng"));
				data.Add(0);
			}
			data.AddRange(Encoding.ASCII.GetBytes(text));
			return data.ToArray();
		}

		/// <summary>v2.3 frame sizes are plain numbers; v2.4 ones are sync-safe.</summary>
		static byte[] Frame23(byte major, string id, string text)
		{
			byte[] data = Payload(id, text);
			var f = new List<byte>(Encoding.ASCII.GetBytes(id));
			f.AddRange(Size(data.Length, 4, major == 4 ? 7 : 8));
			f.Add(0);
			f.Add(0);
			f.AddRange(data);
			return f.ToArray();
		}

		static byte[] Frame22(string id, string text)
		{
			byte[] data = Payload(id, text);
			var f = new List<byte>(Encoding.ASCII.GetBytes(id));
			f.AddRange(Size(data.Length, 3, 8));
			f.AddRange(data);
			return f.ToArray();
		}

		/// <summary>Big-endian, with 7 bits a byte (sync-safe) or 8.</summary>
		static byte[] Size(int value, int count, int bits)
		{
			var b = new byte[count];
			for (int i = 0; i < count; i++)
				b[i] = (byte)((value >> ((count - 1 - i) * bits)) & ((1 << bits) - 1));
			return b;
		}

		static byte[] Fixed(string text, int length)
		{
			var b = new byte[length];
			Encoding.ASCII.GetBytes(text, 0, text.Length, b, 0);
			return b;
		}
	}
}
