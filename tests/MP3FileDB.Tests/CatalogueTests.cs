/*
 * Drives the form through its tree, toolbar and filter buttons against throwaway folders of tagged
 * MP3 files, checking both what the form shows and the MP3FileDB.xml catalogue on disk. Folder
 * builds a test folder, Catalogue gives the catalogue path inside it and Entries reads back the
 * File text of every entry; FormDriver opens the form, selects nodes, presses buttons and reads
 * the status line. A few tests call MP3FormWorkflow directly to check the messages the form passes
 * through. Each form is opened in a using block so it is disposed even when an assertion fails.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace MP3FileDB.Tests
{
	/// <summary>J2 browse, J5 create, J6 view, J7 append and J8 delete, from the toolbar.</summary>
	public class CatalogueTests
	{
		/// <summary>
		/// Each named file gets a tag with a TIT2 title frame reading "Title of &lt;name&gt;"
		/// followed by audio; with no names the folder holds no MP3 files.
		/// </summary>
		static string Folder(params string[] mp3Names)
		{
			string dir = TagFiles.NewFolder();
			foreach (string name in mp3Names)
				TagFiles.Write(dir, name, TagFiles.V2(3, 8, "TIT2", "Title of " + name), TagFiles.Audio);
			return dir;
		}

		static string Catalogue(string dir)
		{
			return Path.Combine(dir, "MP3FileDB.xml");
		}

		/// <summary>
		/// Returns the text of every File element in document order, so tests compare catalogue
		/// entries by file name.
		/// </summary>
		static string[] Entries(string dir)
		{
			var doc = new XmlDocument();
			doc.Load(Catalogue(dir));
			return doc.SelectNodes("//File").Cast<XmlNode>().Select(n => n.InnerText).ToArray();
		}

		[Fact]
		public void BrowsingAFolderListsItsFoldersThenMp3FilesThenTheCatalogueAndRefreshPicksUpNewFiles()
		{
			string dir = Folder("a.mp3", "b.mp3");
			Directory.CreateDirectory(Path.Combine(dir, "sub"));
			File.WriteAllText(Catalogue(dir), "<MP3FileDB />");
			File.WriteAllText(Path.Combine(dir, "notes.txt"), "not listed");
			using (MP3FileDBForm form = FormDriver.Open())
			{
				TreeNode folder = FormDriver.Select(form, dir, 3);
				string[] children = FormDriver.Children(folder);
				// Expected order is subfolders first, then MP3 files, then the catalogue;
				// notes.txt is neither, so there are four children.
				Assert.Equal("sub", children[0]);
				Assert.Equal(new[] { "a.mp3", "b.mp3" }, children.Skip(1).Take(2).OrderBy(n => n));
				Assert.Equal("MP3FileDB.xml", children.Last());
				Assert.Equal(4, children.Length);

				// After Refresh the folder holds sub, a, b and c plus the catalogue: five nodes.
				TagFiles.Write(dir, "c.mp3", TagFiles.Audio);
				FormDriver.Press(form, "tlRefresh");
				Assert.Contains("c.mp3", FormDriver.Children(folder));
				Assert.Equal(5, folder.Nodes.Count);
			}
		}

		[Fact]
		public void RefreshOfAFolderGoneFromDiskAndARightClickBelowTheNodesLeaveTheTreeWorking()
		{
			string dir = Folder("a.mp3");
			using (MP3FileDBForm form = FormDriver.Open())
			{
				TreeNode folder = FormDriver.Select(form, dir, 3);
				TreeView tree = folder.TreeView;
				// A right-click five pixels above the tree's bottom edge hits no node, so the
				// selection must stay on the folder.
				FormDriver.Call(form, "folderTree_MouseDown", tree, new MouseEventArgs(MouseButtons.Right, 1, 5, tree.Height - 5, 0));
				Assert.Same(folder, tree.SelectedNode);

				// Refreshing a folder deleted from disk must report its path in the status line
				// and leave the cursor at its default.
				Directory.Delete(dir, true);
				FormDriver.Press(form, "tlRefresh");
				Assert.Contains(dir, FormDriver.Status(form));
				Assert.Equal(Cursors.Default, form.Cursor);
			}
		}

		[Fact]
		public void FilterButtonsListBothOnlyTheMp3FilesOrOnlyTheCatalogue()
		{
			string dir = Folder("a.mp3", "b.mp3", "c.mp3");
			Directory.CreateDirectory(Path.Combine(dir, "sub"));
			File.WriteAllText(Catalogue(dir), "<MP3FileDB />");
			using (MP3FileDBForm form = FormDriver.Open())
			{
				TreeNode folder = FormDriver.Select(form, dir, 3);
				// MP3 only keeps subfolders and MP3 files; DB only keeps subfolders and the
				// catalogue; both brings back all five children with the catalogue last.
				FormDriver.Get<RadioButton>(form, "rbViewMP3").PerformClick();
				Assert.Equal(new[] { "a.mp3", "b.mp3", "c.mp3", "sub" }, FormDriver.Children(folder).OrderBy(n => n));
				FormDriver.Get<RadioButton>(form, "rbViewDB").PerformClick();
				Assert.Equal(new[] { "sub", "MP3FileDB.xml" }, FormDriver.Children(folder));
				FormDriver.Get<RadioButton>(form, "rbViewMP3DB").PerformClick();
				Assert.Equal(5, folder.Nodes.Count);
				Assert.Equal("MP3FileDB.xml", FormDriver.Children(folder).Last());
			}
		}

		[Fact]
		public void ToolbarOffersWhatTheSelectedKindOfNodeAllows()
		{
			string dir = Folder("a.mp3");
			File.WriteAllText(Catalogue(dir), "<MP3FileDB />");
			using (MP3FileDBForm form = FormDriver.Open())
			{
				// Every expected array below follows this order: View, Create, Play, Append,
				// Delete, Refresh.
				string[] buttons = { "tlView", "tlCreate", "tlPlay", "tlAppend", "tlDelete", "tlRefresh" };
				Func<bool[]> enabled = () => buttons.Select(b => FormDriver.Get<ToolBarButton>(form, b).Enabled).ToArray();
				// With nothing selected nothing is enabled; a folder enables View, Create, Delete
				// and Refresh, an MP3 file Play, Append, Delete and Refresh, and the catalogue
				// View, Delete and Refresh.
				Assert.Equal(new[] { false, false, false, false, false, false }, enabled());
				TreeNode folder = FormDriver.Select(form, dir, 3);
				Assert.Equal(new[] { true, true, false, false, true, true }, enabled());
				FormDriver.SelectChild(form, folder, "a.mp3");
				Assert.Equal(new[] { false, false, true, true, true, true }, enabled());
				FormDriver.SelectChild(form, folder, "MP3FileDB.xml");
				Assert.Equal(new[] { true, false, false, false, true, true }, enabled());
			}
		}

		[Fact]
		public void CreateWritesOneEntryPerMp3FileAndShowsTheCatalogueNode()
		{
			string dir = Folder("a.mp3", "b.mp3");
			using (MP3FileDBForm form = FormDriver.Open())
			{
				TreeNode folder = FormDriver.Select(form, dir, 3);
				FormDriver.Press(form, "tlCreate");
				Assert.Equal("Database creation successful", FormDriver.Status(form));
				Assert.Equal(new[] { "a.mp3", "b.mp3" }, Entries(dir).OrderBy(n => n));
				// Create adds the catalogue node exactly once: two MP3 nodes plus one catalogue
				// node make three.
				Assert.Equal(1, FormDriver.Children(folder).Count(n => n == "MP3FileDB.xml"));
				Assert.Equal(3, folder.Nodes.Count);
			}
		}

		[Fact]
		public void CatalogueMadeAfterBrowsingBackToTheFolderMatchesItsListedFiles()
		{
			string dir = Folder("a.mp3", "b.mp3");
			using (MP3FileDBForm form = FormDriver.Open())
			{
				TreeNode folder = FormDriver.Select(form, dir, 3);
				FormDriver.SelectChild(form, folder, "a.mp3");
				// Setting SelectedNode directly goes back to the folder without a click, and
				// Create must still catalogue the folder's listed files rather than the file last
				// chosen.
				folder.TreeView.SelectedNode = folder;
				FormDriver.Press(form, "tlCreate");
				Assert.Equal(new[] { "a.mp3", "b.mp3" }, Entries(dir).OrderBy(n => n));
				FormDriver.SelectChild(form, folder, "a.mp3");
				FormDriver.Press(form, "tlAppend");
				// The entry Create just wrote counts as a duplicate, and Delete with the file
				// selected removes only that file's entry.
				Assert.Equal("File entry already exists", FormDriver.Status(form));
				FormDriver.Press(form, "tlDelete");
				Assert.Equal("File entry delete successful", FormDriver.Status(form));
				Assert.Equal(new[] { "b.mp3" }, Entries(dir));
			}
		}

		[Fact]
		public void CreateTellsWhyACatalogueHeldOpenElsewhereCouldNotBeWritten()
		{
			string dir = Folder("a.mp3");
			File.WriteAllText(Catalogue(dir), "<MP3FileDB />");
			using (MP3FileDBForm form = FormDriver.Open())
			using (new FileStream(Catalogue(dir), FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				FormDriver.Select(form, dir, 3);
				FormDriver.Press(form, "tlCreate");
				Assert.Contains("MP3FileDB.xml", FormDriver.Status(form));
				Assert.Equal(System.Drawing.Color.Maroon, FormDriver.Get<Label>(form, "lblMessage").ForeColor);
			}
		}

		[Fact]
		public void CreateOnAFolderWithoutMp3FilesWritesNothing()
		{
			string dir = Folder();
			using (MP3FileDBForm form = FormDriver.Open())
			{
				FormDriver.Select(form, dir, 3);
				FormDriver.Press(form, "tlCreate");
				// With no MP3 files Create reports that and leaves no catalogue behind.
				Assert.Equal("No mp3 files found in directory", FormDriver.Status(form));
				Assert.False(File.Exists(Catalogue(dir)));
			}
		}

		[Fact]
		public void ViewShowsTheCatalogueReadOnly()
		{
			string dir = Folder("a.mp3", "b.mp3");
			using (MP3FileDBForm form = FormDriver.Open())
			{
				FormDriver.Select(form, dir, 3);
				FormDriver.Press(form, "tlCreate");
				FormDriver.Press(form, "tlView");
				DataGrid grid = FormDriver.Get<DataGrid>(form, "dataGrid1");
				// Viewing makes the grid read-only; column 1 is Title in the grid's table style,
				// so row 1 shows a title written by Folder.
				Assert.True(grid.ReadOnly);
				Assert.Equal(2, ((DataSet)grid.DataSource).Tables["MP3FileDesc"].Rows.Count);
				Assert.StartsWith("Title of ", (string)grid[1, 1]);
			}
		}

		[Fact]
		public void ViewTellsOfAMissingCatalogueAndOfOneWithNoEntries()
		{
			var workflow = new MP3FormWorkflow();
			string dir = Folder();
			// A missing file and a root with no entries both return null, each with its own
			// message.
			Assert.Null(workflow.viewDB(Catalogue(dir)));
			Assert.Equal("MP3 database file (MP3FileDB.xml) not found in this directory", workflow.message);
			File.WriteAllText(Catalogue(dir), "<?xml version=\"1.0\"?>\n<MP3FileDB />");
			Assert.Null(workflow.viewDB(Catalogue(dir)));
			Assert.Equal("No entries found in MP3 File Database", workflow.message);
		}

		[Fact]
		public void AppendAddsTheSelectedFileOnceAndRefusesItTheSecondTime()
		{
			string dir = Folder("a.mp3");
			using (MP3FileDBForm form = FormDriver.Open())
			{
				TreeNode folder = FormDriver.Select(form, dir, 3);
				FormDriver.Press(form, "tlCreate");
				// b.mp3 is written after Create, so its first Append succeeds and the entry lands
				// after a.mp3; the second is refused.
				TagFiles.Write(dir, "b.mp3", TagFiles.V2(3, 8, "TIT2", "Later"), TagFiles.Audio);
				FormDriver.Press(form, "tlRefresh");
				FormDriver.SelectChild(form, folder, "b.mp3");
				FormDriver.Press(form, "tlAppend");
				Assert.Equal("File entry append successful", FormDriver.Status(form));
				FormDriver.Press(form, "tlAppend");
				Assert.Equal("File entry already exists", FormDriver.Status(form));
				Assert.Equal(new[] { "a.mp3", "b.mp3" }, Entries(dir));
			}
		}

		[Fact]
		public void DeleteWithAFileSelectedRemovesItsEntryAndThenFindsNone()
		{
			string dir = Folder("a.mp3", "b.mp3");
			using (MP3FileDBForm form = FormDriver.Open())
			{
				TreeNode folder = FormDriver.Select(form, dir, 3);
				FormDriver.Press(form, "tlCreate");
				FormDriver.SelectChild(form, folder, "a.mp3");
				FormDriver.Press(form, "tlDelete");
				Assert.Equal("File entry delete successful", FormDriver.Status(form));
				Assert.Equal(new[] { "b.mp3" }, Entries(dir));
				// A second Delete on the same file finds no entry and says so.
				FormDriver.Press(form, "tlDelete");
				Assert.Equal("No file entry found to delete", FormDriver.Status(form));
			}
		}

		[Fact]
		public void DeleteOnTheLastRowOfAViewedCatalogueRemovesItFromFileAndGrid()
		{
			string dir = Folder("a.mp3", "b.mp3", "c.mp3");
			using (MP3FileDBForm form = FormDriver.Open())
			{
				FormDriver.Select(form, dir, 3);
				FormDriver.Press(form, "tlCreate");
				FormDriver.Press(form, "tlView");
				DataGrid grid = FormDriver.Get<DataGrid>(form, "dataGrid1");
				// Row 2, column 0 is the File cell of the third and last row.
				string last = (string)grid[2, 0];
				// Focus goes to the grid so Delete acts on the current grid row rather than on the
				// tree selection.
				grid.Focus();
				grid.CurrentRowIndex = 2;
				FormDriver.Press(form, "tlDelete");
				Assert.Equal("File entry delete successful", FormDriver.Status(form));
				Assert.DoesNotContain(last, Entries(dir));
				// The row leaves the grid's DataSet as well as the file: three rows become two.
				Assert.Equal(2, ((DataSet)grid.DataSource).Tables["MP3FileDesc"].Rows.Count);
			}
		}

		[Fact]
		public void DeletingTheCatalogueRemovesTheFile()
		{
			string dir = Folder("a.mp3");
			File.WriteAllText(Catalogue(dir), "<MP3FileDB />");
			var workflow = new MP3FormWorkflow();
			// deleteDB asks first, then hands the folder's catalogue path to the workflow.
			Assert.Equal("Database deletion successful", workflow.deleteDB(dir + @"\MP3FileDB.xml"));
			Assert.False(File.Exists(Catalogue(dir)));
		}
	}
}
