/*
 * Drives the grid's Save handler against files with a v1, v2.2, v2.3 or v2.4 tag, or with no tag.
 * It then reads each file back through MP3FileReader and raw byte checks, to show which fields
 * changed, whether the audio and any trailing v1 block survived, and how frame sizes were written.
 * Each Save opens its own form, so every check rereads the file from disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace MP3FileDB.Tests
{
	/// <summary>J4: cells edited in the grid and saved with the Save button.</summary>
	public class EditTests
	{
		/// <summary>
		/// Selects the file, writes the cells and presses Save. The current cell is left on the
		/// last edited column, where the user's typing leaves it and where the v1.x checks look.
		/// </summary>
		static string Save(string path, params object[] columnsAndValues)
		{
			using (MP3FileDBForm form = FormDriver.Open())
			{
				FormDriver.Select(form, path, 4);
				DataGrid grid = FormDriver.Get<DataGrid>(form, "dataGrid1");
				// Arguments alternate column and value, and row 0 is the description's only row;
				// the rereads show 1 title, 2 artist, 3 album, 4 year, 6 track and 7 comment.
				for (int i = 0; i < columnsAndValues.Length; i += 2)
					grid[0, (int)columnsAndValues[i]] = columnsAndValues[i + 1];
				// For (path, 1, title, 2, "Crew") this leaves the current cell on column 2.
				grid.CurrentCell = new DataGridCell(0, (int)columnsAndValues[columnsAndValues.Length - 2]);
				// The handler is called directly with a null sender; the outcome is read only from
				// the status label.
				FormDriver.Call(form, "btnSaveDesc_Click", null, EventArgs.Empty);
				return FormDriver.Status(form);
			}
		}

		static MP3FileDesc Reread(string path)
		{
			// A new reader on the saved file; its first display field is the description.
			return (MP3FileDesc)new MP3FileReader(path).displayFields[0];
		}

		static byte[] AfterV2Tag(byte[] file)
		{
			// Header bytes 6 to 9 are a sync-safe size of 7 bits each, so bytes 0, 0, 1, 0 give
			// 128. Skipping that size plus the 10-byte header leaves the audio and anything after
			// it.
			int size = (file[6] << 21) + (file[7] << 14) + (file[8] << 7) + file[9];
			return file.Skip(10 + size).ToArray();
		}

		static bool Holds(byte[] file, string text)
		{
			// A plain substring search over the whole file, tag and audio alike.
			return Encoding.ASCII.GetString(file).Contains(text);
		}

		/// <summary>How often the frame is there, and its size bytes read as one plain number.</summary>
		static int[] Frame(string path, string id)
		{
			byte[] file = File.ReadAllBytes(path);
			string text = Encoding.ASCII.GetString(file);
			// at is the first byte after the first match. id.Length bytes are then read
			// big-endian, so a four-letter ID reads a 4-byte v2.3 size (0, 0, 0, 5 gives 5) and a
			// three-letter v2.2 ID reads a 3-byte size.
			int at = text.IndexOf(id) + id.Length, size = 0;
			for (int i = at; i < at + id.Length; i++)
				size = (size << 8) + file[i];
			// Splitting on the ID gives one piece more than there are matches.
			return new[] { text.Split(new[] { id }, StringSplitOptions.None).Length - 1, size };
		}

		[Fact]
		public void EditedCellsAreSavedIntoTheFile()
		{
			string dir = TagFiles.NewFolder();
			string path = TagFiles.Write(dir, "a.mp3", TagFiles.V2(3, 64, "TIT2", "Old", "TPE1", "Band"), TagFiles.Audio);
			// The length before saving, used to show that the tag did not grow.
			long length = new FileInfo(path).Length;
			Assert.Equal("File description edit successful", Save(path, 1, "New title", 3, "Album"));
			MP3FileDesc d = Reread(path);
			Assert.Equal(new[] { "New title", "Band", "Album" }, new[] { d.Title, d.Artist, d.Album });
			// Both frames fit into the old padding, so the tag keeps its size.
			Assert.Equal(length, new FileInfo(path).Length);
			// The bytes after the tag are exactly the audio that was written.
			Assert.Equal(TagFiles.Audio, AfterV2Tag(File.ReadAllBytes(path)));
		}

		[Fact]
		public void SavingWithNothingChangedSaysSo()
		{
			string dir = TagFiles.NewFolder();
			string path = TagFiles.Write(dir, "a.mp3", TagFiles.V2(3, 64, "TIT2", "Same"), TagFiles.Audio);
			// Typing the value the file already holds leaves nothing to write.
			Assert.Equal("No file description values changed", Save(path, 1, "Same"));
		}

		[Fact]
		public void V1TagIsRewrittenInPlace()
		{
			string dir = TagFiles.NewFolder();
			string path = TagFiles.Write(dir, "v1.mp3", TagFiles.Audio, TagFiles.V1("Old", "Band", "", "1999", "Note", 17, 2));
			Assert.Equal("File description edit successful", Save(path, 1, "New", 6, "12"));
			byte[] file = File.ReadAllBytes(path);
			// The file is still the unchanged audio followed by one 128-byte v1 block.
			Assert.Equal(TagFiles.Audio.Length + 128, file.Length);
			Assert.Equal(TagFiles.Audio, file.Take(TagFiles.Audio.Length).ToArray());
			MP3FileDesc d = Reread(path);
			// Fields that were not edited keep their values; genre byte 17 reads back as Rock, and
			// the track column now gives 12.
			Assert.Equal(new[] { "New", "Band", "1999", "Rock", "12", "Note" }, new[] { d.Title, d.Artist, d.Year, d.Genre, d.Track, d.Comment });
		}

		[Fact]
		public void V23TagGrownPastItsPaddingIsRewrittenWithTheAudioKept()
		{
			string dir = TagFiles.NewFolder();
			// Four bytes of padding cannot hold a 60-character comment frame, so the tag has to
			// grow.
			string path = TagFiles.Write(dir, "grow.mp3", TagFiles.V2(3, 4, "TIT2", "Song"), TagFiles.Audio,
				TagFiles.V1("Kept v1", "", "", "", "", 0, 1));
			string comment = new string('c', 60);
			Assert.Equal("File description edit successful", Save(path, 7, comment));
			byte[] file = File.ReadAllBytes(path);
			// Both the audio and the trailing v1 block follow the enlarged tag unchanged.
			Assert.Equal(TagFiles.Audio.Concat(TagFiles.V1("Kept v1", "", "", "", "", 0, 1)), AfterV2Tag(file));
			MP3FileDesc d = Reread(path);
			Assert.Equal(new[] { "Song", comment }, new[] { d.Title, d.Comment });
		}

		[Fact]
		public void V22TagKeepsItsThreeLetterFrames()
		{
			string dir = TagFiles.NewFolder();
			string path = TagFiles.Write(dir, "v22.mp3", TagFiles.V2(2, 32, "TT2", "Old", "TYE", "1998"), TagFiles.Audio);
			Assert.Equal("File description edit successful", Save(path, 1, "Newer", 4, "2000"));
			byte[] file = File.ReadAllBytes(path);
			// Frames stay in v2.2's three-letter form, and no four-letter ID appears.
			Assert.True(Holds(file, "TT2") && Holds(file, "TYE") && !Holds(file, "TIT2") && !Holds(file, "TYER"));
			MP3FileDesc d = Reread(path);
			Assert.Equal(new[] { "Newer", "2000" }, new[] { d.Title, d.Year });
			Assert.Equal(TagFiles.Audio, AfterV2Tag(file));
		}

		[Fact]
		public void FileWithoutTagGetsANewV23Tag()
		{
			string dir = TagFiles.NewFolder();
			// Zero bytes after the audio, with no ID3 header and no TAG block, so the file has no
			// tag at all.
			string path = TagFiles.Write(dir, "none.mp3", TagFiles.Audio, new byte[200]);
			Assert.Equal("File description edit successful", Save(path, 2, "Someone"));
			byte[] file = File.ReadAllBytes(path);
			// The new tag starts with ID3 and major version 3.
			Assert.Equal(new byte[] { (byte)'I', (byte)'D', (byte)'3', 3 }, file.Take(4).ToArray());
			Assert.Equal(TagFiles.Audio.Concat(new byte[200]), AfterV2Tag(file));
			Assert.Equal("Someone", Reread(path).Artist);
		}

		[Fact]
		public void LongFramesAreFoundAndWrittenInTheirVersionsSizeFormat()
		{
			string dir = TagFiles.NewFolder();
			// The 300-character art frame has a size above 255, so all of its size bytes must be
			// read for the frames after it to be found.
			string art = new string('x', 300), text = new string('c', 200);
			string v23 = TagFiles.Write(dir, "v23.mp3", TagFiles.V2(3, 16, "TIT2", "Song", "APIC", art, "TPE1", "Band"), TagFiles.Audio);
			Assert.Equal("File description edit successful", Save(v23, 2, "Crew", 7, text));
			MP3FileDesc d = Reread(v23);
			Assert.Equal(new[] { "Song", "Crew", text }, new[] { d.Title, d.Artist, d.Comment });
			// TPE1 now holds "Crew": one encoding byte plus four characters gives 5. COMM gives
			// 205: 1 encoding byte, 3 language bytes, 1 terminator and 200 characters.
			Assert.Equal(new[] { 1, 5 }, Frame(v23, "TPE1"));
			Assert.Equal(new[] { 1, 205 }, Frame(v23, "COMM"));

			string v22 = TagFiles.Write(dir, "v22.mp3", TagFiles.V2(2, 16, "TT2", "Old", "PIC", art, "TP1", "Band"), TagFiles.Audio);
			Assert.Equal("File description edit successful", Save(v22, 2, "Crew", 1, text));
			d = Reread(v22);
			Assert.Equal(new[] { text, "Crew" }, new[] { d.Title, d.Artist });
			Assert.Equal(new[] { 1, 5 }, Frame(v22, "TP1"));
			// On this v2.2 file column 1 is the title, written with a three-byte size of 1 + 200 =
			// 201.
			Assert.Equal(new[] { 1, 201 }, Frame(v22, "TT2"));

			// v2.4 frame sizes are sync-safe, so this file is checked only by rereading it, not
			// with Frame.
			string v24 = TagFiles.Write(dir, "v24.mp3", TagFiles.V2(4, 16, "TIT2", "Song", "APIC", art, "TPE1", "Band"), TagFiles.Audio);
			Assert.Equal("File description edit successful", Save(v24, 7, text));
			d = Reread(v24);
			Assert.Equal(new[] { "Song", "Band", text }, new[] { d.Title, d.Artist, d.Comment });
		}

		[Fact]
		public void ClearingAYearTheTagHoldsUnderTheOtherVersionsFrameStillSavesTheRest()
		{
			string dir = TagFiles.NewFolder();
			string path = TagFiles.Write(dir, "tyer.mp3", TagFiles.V2(4, 16, "TIT2", "Four", "TYER", "1999"), TagFiles.Audio);
			// The year column is cleared while the v2.4 tag carries TYER rather than TDRC; the
			// title edit must still be saved.
			Assert.Equal("File description edit successful", Save(path, 1, "Five", 4, ""));
			Assert.Equal("Five", Reread(path).Title);
		}

		[Fact]
		public void V1ValueLongerThanItsSlotIsCutWithoutMovingTheFieldsAfterIt()
		{
			string dir = TagFiles.NewFolder();
			string path = TagFiles.Write(dir, "v1.mp3", TagFiles.Audio, TagFiles.V1("Old", "Band", "Record", "1999", "Note", 17, 2));
			// 35 characters, five more than the 30-byte v1 title slot.
			string title = "A title of thirty-five characters!!";
			// The v1.x checks look at the current cell only, here the artist's.
			Assert.Equal("File description edit successful", Save(path, 1, title, 2, "Crew"));
			Assert.Equal(TagFiles.Audio.Length + 128, new FileInfo(path).Length);
			MP3FileDesc d = Reread(path);
			// The title is cut to its first 30 characters, and the album, year, track and comment
			// stay in their slots.
			Assert.Equal(new[] { title.Substring(0, 30), "Crew", "Record", "1999", "2", "Note" },
				new[] { d.Title, d.Artist, d.Album, d.Year, d.Track, d.Comment });
		}

		[Fact]
		public void FieldClearedToEmptyDropsItsFrame()
		{
			string dir = TagFiles.NewFolder();
			string path = TagFiles.Write(dir, "clear.mp3", TagFiles.V2(3, 16, "TIT2", "Song", "TRCK", "7"), TagFiles.Audio);
			// Column 6, the track, emptied.
			Assert.Equal("File description edit successful", Save(path, 6, ""));
			byte[] file = File.ReadAllBytes(path);
			// The TRCK frame ID appears nowhere in the file after saving.
			Assert.False(Holds(file, "TRCK"));
			MP3FileDesc d = Reread(path);
			Assert.Equal(new[] { "Song", "" }, new[] { d.Title, d.Track });
		}
	}
}
