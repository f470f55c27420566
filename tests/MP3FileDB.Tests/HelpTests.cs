/*
 * Checks that the help menu and the Help toolbar button reuse an open program-help window, and
 * that About reuses its window. A help window that was closed is replaced by a new one, and Exit
 * disposes the main window.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MP3FileDB.Tests
{
	/// <summary>J12 help windows and J13 exit.</summary>
	public class HelpTests
	{
		static Form[] Open<T>()
		{
			return Application.OpenForms.OfType<T>().Cast<Form>().ToArray();
		}

		[Fact]
		public void EachHelpWindowOpensOnceWhileItIsOpen()
		{
			using (MP3FileDBForm form = FormDriver.Open())
			{
				FormDriver.Get<MenuItem>(form, "menuHelpPgm").PerformClick();
				// Menu item and toolbar button both reach program help, so the press finds the
				// window already open.
				FormDriver.Press(form, "tlHelp");
				FormDriver.Get<MenuItem>(form, "menuHelpAbout").PerformClick();
				FormDriver.Get<MenuItem>(form, "menuHelpAbout").PerformClick();
				Form[] help = Open<PgmHelpForm>(), about = Open<HelpAboutForm>();
				Assert.Single(help);
				Assert.Single(about);

				help[0].Close();
				FormDriver.Press(form, "tlHelp");
				Assert.Single(Open<PgmHelpForm>());
				// After the close, Help opens a new window object rather than showing the closed
				// one again.
				Assert.NotSame(help[0], Open<PgmHelpForm>()[0]);
				Open<PgmHelpForm>()[0].Close();
				about[0].Close();
			}
		}

		[Fact]
		public void ExitClosesTheMainWindow()
		{
			MP3FileDBForm form = FormDriver.Open();
			FormDriver.Get<MenuItem>(form, "menuFileExit").PerformClick();
			Assert.True(form.IsDisposed);
		}
	}
}
