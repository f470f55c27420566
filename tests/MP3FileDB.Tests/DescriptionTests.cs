/*
 * Checks that selecting a file node fills the description grid from that file's tag and sets the
 * status label. Files come from TagFiles, and the form is driven through FormDriver's reflection
 * helpers.
 */
using System.Windows.Forms;
using Xunit;

namespace MP3FileDB.Tests
{
	/// <summary>J3: one file's description, shown when its node is selected.</summary>
	public class DescriptionTests
	{
		[Fact]
		public void SelectingFilesOneAfterAnotherShowsEachDescriptionInTheGrid()
		{
			string dir = TagFiles.NewFolder();
			// A v1.1 block (track 1) follows the audio, with only the title set.
			string first = TagFiles.Write(dir, "a.mp3", TagFiles.Audio, TagFiles.V1("First", "", "", "", "", 0, 1));
			string second = TagFiles.Write(dir, "b.mp3", TagFiles.V2(4, 20, "TIT2", "Second", "TDRC", "2004"), TagFiles.Audio);
			using (MP3FileDBForm form = FormDriver.Open())
			{
				DataGrid grid = FormDriver.Get<DataGrid>(form, "dataGrid1");
				// Image index 4 marks the node as an MP3 file, so the form reads its tag when it
				// is selected.
				FormDriver.Select(form, first, 4);
				Assert.Equal("First", grid[0, 1]);
				FormDriver.Select(form, second, 4);
				// Row 0 now holds the second file: column 1 is the title and column 4 the year,
				// read here from the v2.4 TDRC frame.
				Assert.Equal(new object[] { "Second", "2004" }, new[] { grid[0, 1], grid[0, 4] });
				Assert.Equal("This is a version 2.4.0 file description", FormDriver.Status(form));
			}
		}

		[Fact]
		public void GridStaysEmptyAndStatusSaysWhyForAFileThatCannotBeRead()
		{
			string dir = TagFiles.NewFolder();
			// A two-byte file, which the reader reports as unreadable rather than as having no
			// description.
			string path = TagFiles.Write(dir, "short.mp3", new byte[] { 1, 2 });
			using (MP3FileDBForm form = FormDriver.Open())
			{
				FormDriver.Select(form, path, 4);
				// An unreadable file leaves the grid unbound rather than showing an empty row.
				Assert.Null(FormDriver.Get<DataGrid>(form, "dataGrid1").DataSource);
				Assert.Equal("Unable to read MP3 file!", FormDriver.Status(form));
			}
		}
	}
}
