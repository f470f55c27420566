/*
 * Shows a window of fixed, read-only help text that describes the program's features and toolbar
 * buttons. The constructor sets a shared static flag and the Closing handler clears it, so the
 * flag tells whether a help window has been created and has not yet started closing.
 * InitializeComponent builds the single text box and the window's settings, and Dispose releases
 * designer-held components when the form is torn down.
 */
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MP3FileDB
{
	public class PgmHelpForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox txtHelp;
		/// <summary>
		/// Static, so one value is shared by every instance and can be read without holding a form;
		/// it is true from construction until the Closing event runs.
		/// </summary>
		public static bool pgmHelpLoaded = false;

		#region Windows Form Designer generated code
		/// <summary>
		/// Nothing in this class assigns this container, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The flag is set before InitializeComponent, so it reads true even while the controls are
		/// still being built.
		/// </summary>
		public PgmHelpForm()
		{
			pgmHelpLoaded = true;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// A true argument means the call came from Dispose() rather than a finalizer, so
			// managed members such as the container may still be released.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base call runs in both cases so the form's own window resources are freed.
			base.Dispose( disposing );
		}

		private void InitializeComponent ()
		{
			// Loads this form's compiled resources by type; it is used below to fetch the window
			// icon stored under "$this.Icon".
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager (typeof (PgmHelpForm));
			txtHelp            = new System.Windows.Forms.RichTextBox ();
			// Layout is suspended while the control and form sizes are set, then resumed with
			// false so no immediate layout pass runs.
			this.SuspendLayout ();
			// 
			// txtHelp
			// 
			txtHelp.Location = new System.Drawing.Point (8, 8);
			txtHelp.Name     = "txtHelp";
			// Read-only lets the user select and scroll the help text but not change it.
			txtHelp.ReadOnly = true;
			// At location (8, 8) this size leaves an 8-pixel margin left and right in the 728-wide
			// client area (8 + 712 + 8 = 728) and 6 pixels below in the 662-high area (8 + 648 + 6
			// = 662).
			txtHelp.Size     = new System.Drawing.Size (712, 648);
			txtHelp.TabIndex = 0;
			// The text uses "\n" line breaks, with blank lines separating the overview from each
			// feature section.
			txtHelp.Text     = "OVERVIEW\n\nMany mp3 files contain descriptions of the content of the file such as title, artist, album, etc. While this information is useful, a couple of problems arise in practice. First, since there are few requirements on what is entered into descriptions, they are often inaccurate or missing. Second, it is difficult to organize an mp3 file collection by viewing descriptions one file at a time, as is normally required.\n\nMP3 File Description Database provides a solution to these problems and more. Quickly handle inaccurate or missing descriptions by simply selecting a file and adding or editing text. Organizing files is made easy by capturing all of the file descriptions in a directory and storing them in a small database file (MP3FileDB.xml). Once the database is created, the entries can be viewed and sorted in a spreadsheet-like grid or printed. Finally, Play and Playlist (Create, Open, Play, Save) features make available a full range of options for listening to your mp3 collection. Files are launched in the default audio player for the computer.\n\n----------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------\n\nDETAIL OF FEATURES\n\nMost of the program's features are accessible using the toolbar buttons near the top of screen:\n\nVIEW - Displays file description entries in the MP3 File Database. Available by selecting a drive, directory or MP3FileDB.xml file in the directory/file browser. When a drive or directory is selected, the current directory will be automatically searched for the database file. Of course, the database must be created before it can be viewed. Sort columns by clicking on the column header. Resize columns by positioning the mouse between two columns in the column header area until a double arrow appears, then click and drag left or right.\n\nCREATE - Creates a database file containing entries for all mp3 files in a directory and stores the database in the same directory. Create will overwrite any previous database in the directory. Select a drive or directory containing mp3 files to use Create.\n\nPLAY - Plays the current playlist or if there is no current playlist, the selected mp3 file in the default audio player for the computer.\n\nPLAYLIST - Opens the playlist pane ready for adding new songs. Selecting an mp3 file in the directory/file browser adds the file to the playlist when Lock Playlist is not checked. A song in the playlist may be moved up or down by selecting the song and clicking on the up or down arrows. A song may be deleted by selecting the song and pressing the Delete button. Pressing PLAYLIST with items in the playlist clears the list.\n\nSAVE - Saves a playlist in commonly used m3u or pls formats. \n\nAPPEND - Adds a single new file entry to the database while retaining all previous entries. Available when an mp3 file is selected in the directory/file browser. Duplicates will not be appended.\n\nDELETE - Deletes an MP3 File Database or a single file entry in the database depending on whether a directory/MP3 File Database or an mp3 file is selected in the directory/file browser or data grid. Alternatively, deletes a playlist item if selected.\n\nREFRESH - Rebuilds the directory or file list depending on which item is selected in the directory/file browser. If a file is added or deleted outside of this program, it will not be reflected until REFRESH is applied. \n\nPRINT - Used to print a report on the MP3 File Database. Data must be available in the data grid (MP3 File Description view area) in order to be printed. The report is first displayed in preview mode.\n\nHELP - Instructions on how to use the program. \n\nAPPEND, DELETE, and PLAY functions as applicable are also available by selecting an item and right-clicking the mouse. All three functions in the directory/file browser, DELETE for a data grid entry, and DELETE and PLAY for a playlist entry. \n\nMAIN MENU FUNCTIONS. File, Playlist and Help are available from the main menu. The Playlist menu in particular provides features beyond those supplied through toolbar buttons.\n\nEDITING A FILE DESCRIPTION. Simply select an mp3 file in the directory/file browser, then edit cells in the data grid other than the file name. Selecting Genre will popup a window with selections. (The database is not editable to avoid differences with file values.)\n\nWhen performing program actions, look for status messages at the bottom of the application window.";
			// 
			// PgmHelpForm
			// 
			this.AutoScaleBaseSize   = new System.Drawing.Size(5, 13);
			this.ClientSize          = new System.Drawing.Size(728, 662);
			// The text box is the form's only child control.
			this.Controls.AddRange (new System.Windows.Forms.Control[] {
																																	 txtHelp});
			this.Icon                = ((System.Drawing.Icon)(resources.GetObject ("$this.Icon")));
			// The text box has no anchor or dock, so maximizing would leave it at its fixed size;
			// disabling the button avoids that.
			this.MaximizeBox         = false;
			this.Name                = "PgmHelpForm";
			this.Text                = "Help - Program";
			// Wiring Closing here clears the shared flag whenever the window is closed.
			this.Closing            += new System.ComponentModel.CancelEventHandler (this.PgmHelpForm_Closing);
			this.ResumeLayout (false);
		}
		#endregion

		/// <summary>
		/// The flag is cleared at Closing, before the window is gone, so a new help form can be
		/// created once this one starts to close.
		/// </summary>
		private void PgmHelpForm_Closing (object sender, System.ComponentModel.CancelEventArgs e)
		{
			pgmHelpLoaded = false;
		}
	}
}
