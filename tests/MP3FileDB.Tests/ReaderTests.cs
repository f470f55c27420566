/*
 * Builds files with v1.0, v1.1, v2.2, v2.3 and v2.4 tags and checks what MP3FileReader reports:
 * the version, the status message and the seven fields of its first display field. It also covers
 * frames large enough to need several size bytes, the fall back from a v2 tag without known frames
 * to a v1 block, and files that have no tag or are too short to read.
 */
using Xunit;

namespace MP3FileDB.Tests
{
	public class ReaderTests
	{
		static MP3FileDesc Read(string path, out MP3FileReader reader)
		{
			reader = new MP3FileReader(path);
			return (MP3FileDesc)reader.displayFields[0];
		}

		static string[] Fields(MP3FileDesc d)
		{
			return new[] { d.Title, d.Artist, d.Album, d.Year, d.Genre, d.Track, d.Comment };
		}

		[Fact]
		public void ReadsV11TagWithTrackInByte126()
		{
			string dir = TagFiles.NewFolder();
			string path = TagFiles.Write(dir, "v11.mp3", TagFiles.Audio,
				TagFiles.V1("Song", "Band", "Record", "1999", "Nice", 17, 5));
			MP3FileDesc d = Read(path, out MP3FileReader reader);
			Assert.Equal("1.1", reader.version);
			Assert.Equal("This is a version 1.1 file description", reader.rdrMessage);
			// The genre byte comes back as a name, Rock for 17.
			Assert.Equal(new[] { "Song", "Band", "Record", "1999", "Rock", "5", "Nice" }, Fields(d));
		}

		[Fact]
		public void ReadsV10TagWhoseCommentTakesAllThirtyBytes()
		{
			string dir = TagFiles.NewFolder();
			string comment = "Thirty characters of comment!!";
			// With no track argument, all 30 comment bytes are text, so the tag reads as v1.0 with
			// an empty track.
			string path = TagFiles.Write(dir, "v10.mp3", TagFiles.Audio,
				TagFiles.V1("Song", "Band", "Record", "1999", comment, 13));
			MP3FileDesc d = Read(path, out MP3FileReader reader);
			Assert.Equal("This is a version 1.0 file description", reader.rdrMessage);
			// Genre 13 reads back as Pop.
			Assert.Equal(new[] { "Song", "Band", "Record", "1999", "Pop", "", comment }, Fields(d));
		}

		[Fact]
		public void ReadsV23FramesWithBracketedGenreCode()
		{
			string dir = TagFiles.NewFolder();
			string path = TagFiles.Write(dir, "v23.mp3", TagFiles.V2(3, 64,
				"TIT2", "Song", "TPE1", "Band", "TALB", "Record", "TYER", "2001",
				"TCON", "(17)", "TRCK", "3", "COMM", "Good one"), TagFiles.Audio);
			MP3FileDesc d = Read(path, out MP3FileReader reader);
			Assert.Equal("This is a version 2.3.0 file description", reader.rdrMessage);
			Assert.Equal(new[] { "Song", "Band", "Record", "2001", "Rock", "3", "Good one" }, Fields(d));
		}

		[Fact]
		public void ReadsV22ThreeLetterFrames()
		{
			string dir = TagFiles.NewFolder();
			string path = TagFiles.Write(dir, "v22.mp3", TagFiles.V2(2, 16,
				"TT2", "Song", "TP1", "Band", "TAL", "Record", "TYE", "1998",
				"TCO", "Jazz", "TRK", "2", "COM", "Old one"), TagFiles.Audio);
			MP3FileDesc d = Read(path, out MP3FileReader reader);
			Assert.Equal("This is a version 2.2.0 file description", reader.rdrMessage);
			Assert.Equal(new[] { "Song", "Band", "Record", "1998", "Jazz", "2", "Old one" }, Fields(d));
		}

		[Fact]
		public void FrameOf256BytesOrMoreIsSteppedOverByItsVersionsSizeFormat()
		{
			string dir = TagFiles.NewFolder();
			// 300 characters plus the encoding byte give a size of 301. That is 0, 0, 1, 45 as a
			// plain v2.3 size and 0, 0, 2, 45 when sync-safe in v2.4. TPE1 is found only if each
			// version's size format is used.
			string art = new string('x', 300);
			foreach (byte major in new byte[] { 2, 3, 4 })
			{
				string path = TagFiles.Write(dir, "art" + major + ".mp3", major == 2
					? TagFiles.V2(2, 16, "TT2", "Song", "PIC", art, "TP1", "Band")
					: TagFiles.V2(major, 16, "TIT2", "Song", "APIC", art, "TPE1", "Band"), TagFiles.Audio);
				MP3FileDesc d = Read(path, out MP3FileReader reader);
				Assert.Equal(new[] { "Song", "Band" }, new[] { d.Title, d.Artist });
			}
		}

		[Fact]
		public void V24YearComesFromTdrcInPlaceOfTyer()
		{
			string dir = TagFiles.NewFolder();
			// This v2.4 tag stores the year in TDRC.
			string path = TagFiles.Write(dir, "v24.mp3", TagFiles.V2(4, 16, "TIT2", "Song", "TDRC", "2004"), TagFiles.Audio);
			MP3FileDesc d = Read(path, out MP3FileReader reader);
			Assert.Equal("This is a version 2.4.0 file description", reader.rdrMessage);
			Assert.Equal("2004", d.Year);
		}

		[Fact]
		public void V2HeaderWithNoKnownFrameFallsBackToTheV1BlockAtTheEnd()
		{
			string dir = TagFiles.NewFolder();
			string path = TagFiles.Write(dir, "both.mp3", TagFiles.V2(3, 16, "TXXX", "other"), TagFiles.Audio,
				TagFiles.V1("From v1", "", "", "", "", 0, 4));
			MP3FileDesc d = Read(path, out MP3FileReader reader);
			Assert.Equal("This is a version 1.1 file description", reader.rdrMessage);
			Assert.Equal(new[] { "From v1", "4" }, new[] { d.Title, d.Track });
		}

		[Fact]
		public void FileWithoutTagAndFileTooShortToReadAreTold()
		{
			string dir = TagFiles.NewFolder();
			// The audio twice plus 200 zero bytes: no ID3 header and no TAG block.
			var none = new MP3FileReader(TagFiles.Write(dir, "none.mp3", TagFiles.Audio, TagFiles.Audio, new byte[200]));
			Assert.Equal("There is no file description!", none.rdrMessage);
			Assert.Equal("", none.version);
			// Two bytes: the reader says it cannot read the file, not that it has no tag.
			var broken = new MP3FileReader(TagFiles.Write(dir, "short.mp3", new byte[] { 1, 2 }));
			Assert.Equal("Unable to read MP3 file!", broken.rdrMessage);
		}
	}
}
