/*
 * Opens the main window and checks the ten toolbar captions in the order the test name ties to its
 * click handler. It also checks that the folder tree's root is My Computer and that mainMenu1 is
 * the form's menu.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MP3FileDB.Tests
{
	public class StartTests
	{
		[Fact]
		public void MainWindowOpensWithTheToolbarInTheOrderItsClickHandlerSwitchesOn()
		{
			// Built and shown directly, as FormDriver.Open does.
			using (var form = new MP3FileDBForm())
			{
				form.Show();
				var toolBar = FormDriver.Get<ToolBar>(form, "toolBar1");
				var captions = toolBar.Buttons.Cast<ToolBarButton>().Select(b => b.Text).ToArray();
				Assert.Equal(new[] { "View", "Create", "Play", "Playlist", "Save", "Append", "Delete", "Refresh", "Print", "Help" }, captions);
				Assert.Equal("My Computer", FormDriver.Get<TreeView>(form, "folderTree").Nodes[0].Text);
				Assert.Same(FormDriver.Get<MainMenu>(form, "mainMenu1"), form.Menu);
			}
		}
	}
}
