/*
 * Renders the catalogue grid through DataGridPrintDoc into preview page images and compares them
 * as PNG bytes. This shows that a page range yields exactly the matching pages of a full print. It
 * also checks the status messages for an empty grid.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MP3FileDB.Tests
{
	/// <summary>J9: the grid printed as a report. Needs a printer, as the README says.</summary>
	public class PrintTests
	{
		static byte[][] Pages(DataGrid grid, int fromPage, int toPage)
		{
			var document = new DataGridPrintDoc(grid);
			// The same margins on every call give the same layout, so pages from different runs
			// can be compared byte for byte.
			document.DefaultPageSettings.Margins = new Margins(50, 50, 50, 30);
			if (fromPage > 0)
				document.setPrintRange(fromPage, toPage);
			// The preview controller draws pages into images instead of sending them to a printer.
			var controller = new PreviewPrintController();
			document.PrintController = controller;
			document.Print();
			return controller.GetPreviewPageInfo().Select(page =>
			{
				using (var png = new MemoryStream())
				{
					page.Image.Save(png, ImageFormat.Png);
					return png.ToArray();
				}
			}).ToArray();
		}

		[Fact]
		public void ViewedCatalogueRunsOverSeveralPagesAndAPageRangePrintsOnlyThosePages()
		{
			string dir = TagFiles.NewFolder();
			for (int i = 0; i < 30; i++)
				TagFiles.Write(dir, "song" + i.ToString("00") + ".mp3", TagFiles.V2(3, 8, "TIT2", "Song " + i, "COMM", "Comment " + i), TagFiles.Audio);
			using (MP3FileDBForm form = FormDriver.Open())
			{
				FormDriver.Select(form, dir, 3);
				// Create and then View load the folder's 30 records into the grid.
				FormDriver.Press(form, "tlCreate");
				FormDriver.Press(form, "tlView");
				DataGrid grid = FormDriver.Get<DataGrid>(form, "dataGrid1");

				byte[][] all = Pages(grid, 0, 0);
				Assert.True(all.Length >= 3, "30 records should need at least three pages, got " + all.Length);
				// Pages must differ from one another, or the range checks below would prove
				// nothing.
				Assert.NotEqual(all[1], all[2]);
				byte[][] second = Pages(grid, 2, 2);
				Assert.Single(second);
				// Printing page 2 alone gives the same image as page 2 of the full run.
				Assert.Equal(all[1], second[0]);
				byte[][] secondAndThird = Pages(grid, 2, 3);
				Assert.Equal(2, secondAndThird.Length);
				Assert.Equal(all[2], secondAndThird[1]);
				// A last page of zero prints to the end.
				Assert.Equal(all.Skip(1), Pages(grid, 2, 0));
			}
		}

		[Fact]
		public void PreviewAndPrintOfAnEmptyGridSayThereIsNothingToShow()
		{
			using (MP3FileDBForm form = FormDriver.Open())
			{
				FormDriver.Call(form, "menuFilePrintPrev_Click", null, EventArgs.Empty);
				Assert.Equal("No values in MP3 File Descriptions view area to preview", FormDriver.Status(form));
				FormDriver.Call(form, "menuFilePrint_Click", null, EventArgs.Empty);
				Assert.Equal("No values in MP3 File Descriptions view area to print", FormDriver.Status(form));
			}
		}
	}
}
