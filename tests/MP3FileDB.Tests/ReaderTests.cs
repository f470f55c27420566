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

		[Fact]
		public void ReadsV11TagWithTrackInByte126()
		{
			string dir = TagFiles.NewFolder();
			string path = TagFiles.Write(dir, "v11.mp3", TagFiles.Audio,
				TagFiles.V1("Song", "Band", "Record", "1999", "Nice", 17, 5));
			MP3FileDesc d = Read(path, out MP3FileReader reader);
			Assert.Equal("1.1", reader.version);
			Assert.Equal("This is a version 1.1 file description", reader.rdrMessage);
			Assert.Equal(new[] { "Song", "Band", "Record", "1999", "Rock", "5", "Nice" },
				new[] { d.Title, d.Artist, d.Album, d.Year, d.Genre, d.Track, d.Comment });
		}

		[Fact]
		public void ReadsV23Frames()
		{
			string dir = TagFiles.NewFolder();
			string path = TagFiles.Write(dir, "v23.mp3", TagFiles.V2(3, 64,
				"TIT2", "Song", "TPE1", "Band", "TALB", "Record", "TYER", "2001",
				"TCON", "(17)", "TRCK", "3", "COMM", "Good one"), TagFiles.Audio);
			MP3FileDesc d = Read(path, out MP3FileReader reader);
			Assert.Equal("This is a version 2.3.0 file description", reader.rdrMessage);
			Assert.Equal(new[] { "Song", "Band", "Record", "2001", "Rock", "3", "Good one" },
				new[] { d.Title, d.Artist, d.Album, d.Year, d.Genre, d.Track, d.Comment });
		}
	}
}
