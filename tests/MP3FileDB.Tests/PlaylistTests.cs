/*
 * Drives the playlist pane through toolbar presses, menu clicks and direct handler calls.
 * Selecting file nodes while the pane is shown appends them. Up and Down swap the selected item
 * with its neighbour, and Delete removes it. Lock stops new files from being added, and empty-list
 * actions report this on the status label.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MP3FileDB.Tests
{
	/// <summary>J11: the playlist pane.</summary>
	public class PlaylistTests
	{
		static string[] Items(MP3FileDBForm form)
		{
			// The list holds PlaylistItem objects; DisplayItem is what the tests compare, here the
			// file name.
			return FormDriver.Get<ListBox>(form, "lstPlaylist").Items.Cast<PlaylistItem>()
				.Select(item => item.DisplayItem).ToArray();
		}

		[Fact]
		public void PlaylistTakesSelectedFilesMovesDeletesAndLocks()
		{
			string dir = TagFiles.NewFolder();
			foreach (string name in new[] { "a.mp3", "b.mp3", "c.mp3", "d.mp3" })
				TagFiles.Write(dir, name, TagFiles.Audio);
			using (MP3FileDBForm form = FormDriver.Open())
			{
				ListBox list = FormDriver.Get<ListBox>(form, "lstPlaylist");
				FormDriver.Press(form, "tlPlaylist");
				Assert.True(list.Visible);
				// Image index 3 makes the node a folder; the form lists its files as children,
				// which SelectChild picks by name.
				TreeNode folder = FormDriver.Select(form, dir, 3);
				foreach (string name in new[] { "a.mp3", "b.mp3", "c.mp3" })
					FormDriver.SelectChild(form, folder, name);
				Assert.Equal(new[] { "a.mp3", "b.mp3", "c.mp3" }, Items(form));

				list.SelectedIndex = 2;
				// Moving index 2 up swaps it with index 1, and the selection follows the moved
				// item.
				FormDriver.Call(form, "btnUp_Click", null, EventArgs.Empty);
				Assert.Equal(new[] { "a.mp3", "c.mp3", "b.mp3" }, Items(form));
				Assert.Equal(1, list.SelectedIndex);
				list.SelectedIndex = 0;
				FormDriver.Call(form, "btnDown_Click", null, EventArgs.Empty);
				Assert.Equal(new[] { "c.mp3", "a.mp3", "b.mp3" }, Items(form));

				// With the list focused, Delete removes the selected item; deleting index 2 of
				// three leaves index 1 selected.
				list.Focus();
				list.SelectedIndex = 2;
				FormDriver.Press(form, "tlDelete");
				Assert.Equal(new[] { "c.mp3", "a.mp3" }, Items(form));
				Assert.Equal(1, list.SelectedIndex);

				FormDriver.Get<MenuItem>(form, "menuPlaylistLock").PerformClick();
				FormDriver.SelectChild(form, folder, "d.mp3");
				// While locked, selecting d.mp3 leaves the list at two items.
				Assert.Equal(2, Items(form).Length);
				FormDriver.Get<MenuItem>(form, "menuPlaylistUnlock").PerformClick();
				// After unlocking, a new selection is appended at the end again.
				FormDriver.SelectChild(form, folder, "b.mp3");
				Assert.Equal(new[] { "c.mp3", "a.mp3", "b.mp3" }, Items(form));

				FormDriver.Get<MenuItem>(form, "menuPlaylistClear").PerformClick();
				Assert.Empty(Items(form));
				FormDriver.Get<Button>(form, "btnQuitPlaylist").PerformClick();
				Assert.False(list.Visible);
			}
		}

		[Fact]
		public void EmptyPlaylistHasNothingToSavePlayOrDelete()
		{
			using (MP3FileDBForm form = FormDriver.Open())
			{
				FormDriver.Press(form, "tlSave");
				Assert.Equal("There are no Playlist files to save", FormDriver.Status(form));
				FormDriver.Call(form, "menuPlaylistPlay_Click", null, EventArgs.Empty);
				Assert.Equal("There are no Playlist files to play", FormDriver.Status(form));
				FormDriver.Press(form, "tlPlaylist");
				FormDriver.Get<ListBox>(form, "lstPlaylist").Focus();
				FormDriver.Call(form, "delete_OnClick", null, EventArgs.Empty);
				Assert.Equal("There are no Playlist files to delete", FormDriver.Status(form));
			}
		}
	}
}
