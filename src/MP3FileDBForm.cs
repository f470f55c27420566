/*
 * Runs a Windows Forms browser that shows local drives, folders, MP3 files and MP3FileDB.xml
 * databases in a tree filled on demand, shows tag descriptions in a data grid and builds playlists
 * in an owner-drawn list box. Selecting a tree node runs Node_Select, which lists a node's
 * children the first time and binds an MP3 file's description from MP3FormWorkflow to the grid for
 * editing. Toolbar, menu and context-menu handlers then act on the form-wide path field, which
 * holds whatever the last selection or handler put there. Node image indexes double as node kinds
 * (root, drive, folder, MP3, database) and decide which actions apply and which toolbar buttons
 * are enabled, while labelGrid's caption marks whether the grid shows one file's editable
 * description or a read-only database. Playlist entries live in playlistItems, and the list box is
 * unbound and rebound to it after every change.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Diagnostics;
using MP3FileDB;

namespace MP3FileDB
{
	public partial class MP3FileDBForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Tree file filter, one of "*.both", "*.mp3" or "*.xml", set by the three view radio
		/// buttons and read by createFileNodes; "*.xml" lists only files named MP3FileDB.xml, not
		/// every XML file in a folder.
		/// </summary>
		private string extension = "*.both";
		/// <summary>
		/// Database and tag operations go through this object; after several of its calls the form
		/// reads its error and message members to colour and fill the status line, so they must be
		/// read right after the call they belong to.
		/// </summary>
		private MP3FormWorkflow workflow = new MP3FormWorkflow();
		/// <summary>
		/// Toolbar image files, loaded into btnIcons in this order; the constructor's ImageIndex
		/// assignments refer to these positions, so reordering the array changes which icon each
		/// button shows.
		/// </summary>
		private string[] btnFileNames = {"DBView.gif","Play.gif","DB.gif","Append_Icon.gif","Delete.gif",
										"Refresh.gif","Print2.jpg","Help.gif","Playlist.gif","Save.gif"};
		/// <summary>
		/// Tree icons, loaded into folderTreeIcons in this order. Their positions double as node
		/// kinds across the form: 0 root, 1 drive, 2 open folder (a folder's selected image), 3
		/// closed folder, 4 MP3 file, 5 database file; handlers test ImageIndex or
		/// SelectedImageIndex against these numbers.
		/// </summary>
		private string[] IconFileNames = {"MyComp.gif","Drive.gif","OpenFold.gif","ClsdFold.gif","MP3.gif","DB.gif"};
		private System.Windows.Forms.TreeView folderTree;
		private System.Windows.Forms.ImageList folderTreeIcons;
		private System.Windows.Forms.ImageList btnIcons;
		/// <summary>
		/// The single top node; its Tag "My Computer" is the marker Node_Select uses to list drives
		/// instead of treating the Tag as a folder path.
		/// </summary>
		private System.Windows.Forms.TreeNode rootNode;
		/// <summary>
		/// Form-wide current path, set by Node_Select, the node builders and the playlist's
		/// right-click; the create, append, delete, view, play and save handlers all act on
		/// whatever it holds when they run.
		/// </summary>
		private string path;
		/// <summary>
		/// Backing list of PlaylistItem entries bound to lstPlaylist; it stays null until a
		/// playlist is created or opened, which must happen before addPlaylist or the arrow buttons
		/// use it.
		/// </summary>
		private ArrayList playlistItems;
		// One font for every owner-drawn playlist row, made once rather than per drawn item.
		private Font playlistFont = new Font("Microsoft Sans Serif",8.25f,FontStyle.Regular);
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Label labelGrid;
		private System.Windows.Forms.Label labelBrowser;
		private System.Windows.Forms.GroupBox groupBoxFilter;
		private System.Windows.Forms.RadioButton rbViewMP3DB;
		private System.Windows.Forms.RadioButton rbViewMP3;
		private System.Windows.Forms.RadioButton rbViewDB;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton tlRefresh;
		private System.Windows.Forms.ToolBarButton tlDelete;
		private System.Windows.Forms.ToolBarButton tlCreate;
		private System.Windows.Forms.ToolBarButton tlAppend;
		private System.Windows.Forms.ToolBarButton tlView;
		private System.Windows.Forms.ToolBarButton tlHelp;
		private System.Windows.Forms.ToolBarButton tlPlay;
		private System.Windows.Forms.ToolBarButton tlPrint;
		private System.Windows.Forms.MenuItem menuFile;
		private System.Windows.Forms.MenuItem menuHelp;
		private System.Windows.Forms.MenuItem menuFilePrint;
		private System.Windows.Forms.MenuItem menuFileExit;
		private System.Windows.Forms.MenuItem menuFilePrintPrev;
		private System.Windows.Forms.MenuItem menuHelpPgm;
		private System.Windows.Forms.MenuItem menuHelpAbout;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxFile;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxTitle;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxArtist;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxAlbum;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxYear;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxGenre;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxTrack;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxComment;
		private System.Windows.Forms.ContextMenu contextBrowserMenu;
		private System.Windows.Forms.ContextMenu contextGridMenu;
		private System.Windows.Forms.ContextMenu contextListMenu;
		private System.Windows.Forms.MenuItem menuPlaylist;
		private System.Windows.Forms.MenuItem menuPlaylistCreate;
		private System.Windows.Forms.Label lblPlaylist;
		private System.Windows.Forms.ListBox lstPlaylist;
		private System.Windows.Forms.MenuItem menuPlaylistClear;
		private System.Windows.Forms.MenuItem menuPlaylistPlay;
		private System.Windows.Forms.MenuItem menuPlaylistSave;
		private System.Windows.Forms.MenuItem menuFilePrintline;
		private System.Windows.Forms.MenuItem menuPlaylistQuit;
		private System.Windows.Forms.MenuItem menuPlaylistOpen;
		private System.Windows.Forms.Label lblPlaylistName;
		private System.Windows.Forms.MenuItem menuPlaylistQuitline;
		private System.Windows.Forms.MenuItem menuPlaylistLock;
		private System.Windows.Forms.CheckBox chkLockPlaylist;
		private System.Windows.Forms.ToolBarButton tlPlaylist;
		private System.Windows.Forms.ToolBarButton tlSave;
		private System.Windows.Forms.Button btnQuitPlaylist;
		private System.Windows.Forms.MenuItem menuPlaylistUnlock;
		private System.Windows.Forms.Button btnUp;
		private System.Windows.Forms.Button btnDown;
		private System.Windows.Forms.Button btnSaveDesc; 
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Loads every icon from an Images folder relative to the current working directory, so
		/// starting the program from another directory makes Image.FromFile throw before the form
		/// appears. It then wires the tree's selection handler and adds the root node; drives are
		/// added later by createDriveNodes when the root is selected without children.
		/// </summary>
		public MP3FileDBForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            
			// Create and populate the toolbar button icon list from the image files.
            btnIcons = new ImageList();
            for (int i = 0; i < btnFileNames.Length; i++)
            {
				btnIcons.Images.Add(Image.FromFile(Path.Combine("Images", btnFileNames[i])));
            }
            // Create and populate the folder icon list from the image files.
            folderTreeIcons = new ImageList();
            for (int i = 0; i < IconFileNames.Length; i++)
            {
				folderTreeIcons.Images.Add(Image.FromFile(Path.Combine("Images", IconFileNames[i])));
            }
			
			//Set toolbar location and image list
			toolBar1.Location = new Point(160, 0);
			toolBar1.ImageList = btnIcons;
			// Each index is a position in btnFileNames: for example tlPlaylist uses 8, which is
			// Playlist.gif, and tlSave uses 9, Save.gif.
			tlView.ImageIndex = 0;
			tlPlay.ImageIndex = 1;
			tlCreate.ImageIndex = 2;
			tlAppend.ImageIndex = 3;
			tlDelete.ImageIndex = 4;
			tlRefresh.ImageIndex = 5;
			tlPrint.ImageIndex = 6;
			tlHelp.ImageIndex = 7;
			tlPlaylist.ImageIndex = 8;
			tlSave.ImageIndex = 9;
			
            //Set the properties of the folderTree TreeView control and create the default nodes.
			folderTree.AfterSelect += new TreeViewEventHandler(Node_Select);
			folderTree.ImageList = folderTreeIcons;
			folderTree.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			rootNode = new TreeNode();
			rootNode.Text = "My Computer";
			rootNode.Tag = "My Computer";
			rootNode.ImageIndex = 0;
			folderTree.Nodes.Add(rootNode);
			// The root starts selected, which createDriveNodes relies on because it adds the drive
			// nodes under whatever node is selected.
			folderTree.SelectedNode = rootNode;
			folderTree.SelectedNode.ImageIndex = 0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Windows Forms needs a single-threaded apartment for its message loop and for the common
		/// dialogs this form opens (open, save, print and print preview).
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new MP3FileDBForm());
		}
		/// <summary>
		/// Adds one node per logical drive under the selected node, which is the root whenever
		/// Node_Select calls this. The last character is dropped only for display: "C:\" shows as
		/// "C:" while the Tag keeps "C:\" so later Directory calls get a root path.
		/// </summary>
		private void createDriveNodes()
		{
			TreeNode node;
			//Creates TreeView node for each local drive
			foreach (string drive in Directory.GetLogicalDrives())
			{
				node = new TreeNode();
				node.Text = drive.Substring(0, drive.Length-1);
				node.Tag = drive;
				node.ImageIndex = 1;
				node.SelectedImageIndex = 1;
				folderTree.SelectedNode.Nodes.Add(node);
			}
			if (folderTree.SelectedNode.Nodes.Count > 0)
			{
			folderTree.SelectedNode.FirstNode.EnsureVisible();
			}
			else
			{
				folderTree.SelectedNode.EnsureVisible();
			}
		}
		/// <summary>
		/// Adds a child for each non-hidden subfolder of parentNode; the display text is the part
		/// after the last separator, so "C:\Music\Rock" shows as "Rock" with the full path kept in
		/// Tag. Both callers add folder nodes before file nodes, an order createProperFileNodes
		/// depends on when it strips files from the end.
		/// </summary>
		private void createDirNodes(TreeNode parentNode, string[] dirs)
		{
			path = parentNode.Tag.ToString();
			// path is normalised to end in the folder separator. path is the form-wide current path, so
			// this also changes what later actions use.
			if (path.Substring(path.Length-1) != Path.DirectorySeparatorChar.ToString())
			{
				path = path + Path.DirectorySeparatorChar;
			}
			TreeNode node;
			//Creates TreeView node for each directory
			foreach (string dir in dirs)
			{
				// File.GetAttributes also works on directories; a hidden folder is left out of the
				// tree entirely, along with everything under it.
				if ((File.GetAttributes(dir) & FileAttributes.Hidden) != FileAttributes.Hidden)
				{
					node = new TreeNode();
					node.Text = dir.Substring(dir.LastIndexOf(Path.DirectorySeparatorChar)+1);
					node.Tag = dir;
					node.ImageIndex = 3;
					node.SelectedImageIndex = 2;
					parentNode.Nodes.Add(node);
				}
			}
			if (parentNode.Nodes.Count > 0)
			{
				parentNode.FirstNode.EnsureVisible();
			}
			else
			{
				parentNode.EnsureVisible();
			}
			
			
		}
		/// <summary>
		/// Appends file nodes to parentNode according to the extension filter: "*.both" adds the
		/// MP3 files (image 4) and then any MP3FileDB.xml (image 5), while "*.mp3" or "*.xml" adds
		/// only one kind. It also resets the shared path to the folder with a trailing separator,
		/// which later actions then use.
		/// </summary>
		private void createFileNodes(TreeNode parentNode)
		{
			path = parentNode.Tag.ToString();
			if (path.Substring(path.Length-1) != Path.DirectorySeparatorChar.ToString())
			{
				path = path + Path.DirectorySeparatorChar;
			}
			TreeNode node;
			//Creates TreeView node for file (mp3 or xml)
			if (extension == "*.both")
			{
				foreach (string file in Directory.GetFiles(path, "*.mp3"))
				{
					node = new TreeNode();
					node.Text = file.Substring(file.LastIndexOf(Path.DirectorySeparatorChar)+1);
					node.Tag = file;
					node.ImageIndex = 4;
					node.SelectedImageIndex = 4;
					parentNode.Nodes.Add(node);
				}
				foreach (string file in Directory.GetFiles(path, "MP3FileDB.xml"))
				{
					node = new TreeNode();
					node.Text = file.Substring(file.LastIndexOf(Path.DirectorySeparatorChar)+1);
					node.Tag = file;
					node.ImageIndex = 5;
					node.SelectedImageIndex = 5;
					parentNode.Nodes.Add(node);
				}
			}
			else
			{
				int imageInt = 0;
				string fileName = "";
				if (extension == "*.mp3")
				{
					imageInt = 4;
					fileName = "*.mp3";
				}
				else if (extension == "*.xml")
				{
					imageInt = 5;
					fileName = "MP3FileDB.xml";
				}
				foreach (string file in Directory.GetFiles(path, fileName))
				{
					node = new TreeNode();
					node.Text = file.Substring(file.LastIndexOf(Path.DirectorySeparatorChar)+1);
					node.Tag = file;
					node.ImageIndex = imageInt;
					node.SelectedImageIndex = imageInt;
					parentNode.Nodes.Add(node);
				}
			}
			// Scrolling goes by the selected node, which is the node just filled for each caller
			// at the time it calls here.
			if (folderTree.SelectedNode.Nodes.Count > 0)
			{
				folderTree.SelectedNode.FirstNode.EnsureVisible();
			}
			else
			{
				folderTree.SelectedNode.EnsureVisible();
			}
		}

		/// <summary>
		/// Runs after every tree selection and branches on the node's Tag: the root lists drives, a
		/// folder with no children yet is listed once, an MP3 file has its description bound to the
		/// grid for editing, and the database file only relabels the grid. Children are built only
		/// while a node has none, so changes on disk show up only through the toolbar refresh.
		/// </summary>
		private void Node_Select(object sender, TreeViewEventArgs e)
		{
			progressBar1.Visible = false;
			// Source and member are set in one call: bound to the DataSet alone for a moment,
			// Mono's grid drops the table style's columns.
			dataGrid1.SetDataBinding(null, "");
			btnSaveDesc.Visible = false;
			try
			{
				path = e.Node.Tag.ToString();
				setLabel(false,"");
				if (path == "My Computer" && e.Node.Nodes.Count == 0)
				{
					createDriveNodes();
				}
				else if (Directory.Exists(path) && e.Node.Nodes.Count == 0)
				{
					Cursor = Cursors.WaitCursor;
					// This BeginUpdate is paired with the EndUpdate in finally; folder and file
					// nodes are added while painting is suspended.
					folderTree.BeginUpdate();
					string[] dirs = Directory.GetDirectories(path);
					if (dirs.Length > 0)
					{
						createDirNodes(e.Node, dirs);
					}
					if (Directory.GetFiles(path).Length > 0)
					{
						createFileNodes(e.Node);
					}
				}
				else if (File.Exists(path) && path.ToUpper().EndsWith(".MP3"))
				{
					labelGrid.Text = "MP3 File Description";
					// getFileDS reads the file's tags into a DataSet with a table named
					// MP3FileDesc; on a null result the grid stays unbound, and the workflow's
					// error and message are shown in both cases.
					DataSet ds = workflow.getFileDS(path);
					if (ds != null)
					{
						dataGrid1.SetDataBinding(ds, "MP3FileDesc");
						// The table style is filled in after binding because
						// setCustomDataTableStyle reads the column names from the bound DataSet's
						// first table.
						setCustomDataTableStyle();
						dataGrid1.ReadOnly = false;
						// Through the currency manager's DataView the single description row stays
						// editable while adding and deleting rows in the grid are turned off.
						CurrencyManager cm = (CurrencyManager)BindingContext[dataGrid1.DataSource, dataGrid1.DataMember];
						((DataView)cm.List).AllowNew = false;
						((DataView)cm.List).AllowDelete = false;
						// Mono's grid takes the focus when it is bound; the tree keeps it, as
						// delete_OnClick expects of a selected file.
						folderTree.Focus();
					}
					setLabel(workflow.error, workflow.message);
					// While the playlist panel is shown and not locked, every MP3 file selected in
					// the tree is appended to the playlist, so browsing files builds the list.
					if (lblPlaylist.Visible && !chkLockPlaylist.Checked)
					{
						addPlaylist();
					}
				}
				else if (File.Exists(path) && path.ToUpper().EndsWith("MP3FILEDB.XML"))
				{
					labelGrid.Text = "MP3 File Description Database";
				}
				else if (e.Node.Nodes.Count == 0 && !File.Exists(path) && e.Node.SelectedImageIndex == 1)
				{
					// Reached for a drive node (SelectedImageIndex 1) without children whose path
					// Directory.Exists rejected above; setFTToolButtons compares this exact text
					// to disable the toolbar, so the wording must stay in step.
					setLabel(true,"No files or directories available");
				}
				else if (!File.Exists(path) && !Directory.Exists(path) && path != "My Computer")
				{
					setLabel(true, "Selected item not found");
				}
			}
			catch (Exception ex)
			{
				setLabel(true,ex.Message);
			}
			finally
			{
				// Runs after failures too, so the toolbar always matches the newly selected node.
				setFTToolButtons();
				this.Cursor = Cursors.Default;
				// A listing that fails part way must not leave the tree frozen.
				folderTree.EndUpdate();
				// For a folder the grid caption falls back to the plain heading, which also tells
				// the grid mouse handlers that no database view is shown.
				if (Directory.Exists(path))
				{
					labelGrid.Text = "MP3 File Descriptions";
				}
			}

		}
		/// <summary>
		/// Loads a database into the read-only grid: the selected database file itself, or
		/// MP3FileDB.xml inside the current folder. The caption set first is the text the grid
		/// mouse handlers check before allowing row selection and the delete context menu.
		/// </summary>
		private void viewDB()
		{
			labelGrid.Text = "MP3 File Description Database";
			Cursor = Cursors.WaitCursor;
			DataSet ds;
			//Pass valid directory to retrieve data
			if (path.ToUpper().EndsWith("MP3FILEDB.XML"))
			{
				ds = workflow.viewDB(path);
			}
			else
			{
				ds = workflow.viewDB(path+@"\MP3FileDB.xml");
			}
			if (ds != null)
			{
				dataGrid1.SetDataBinding(ds, "MP3FileDesc");
				dataGrid1.ReadOnly = true;
				setCustomDataTableStyle();
				setFTToolButtons();
			}
			else
			{
				setLabel(workflow.error, workflow.message);
			}
			Cursor = Cursors.Default;
			folderTree.Focus();
		}
		/// <summary>
		/// Rebuilds MP3FileDB.xml in the current folder from every *.mp3 file in it, writing one
		/// record per file taken from the first entry of the reader's displayFields.
		/// FileMode.Create overwrites any existing database, and afterwards createProperFileNodes
		/// relists the folder's files so the database node appears.
		/// </summary>
		private void createDB()
		{
			//Filters for any mp3 files
			string[] mp3fileNames = Directory.GetFiles(path, "*.mp3");
			int mp3FileNameCount = mp3fileNames.Length;
			//If there are mp3 files in the directory, create the database
			if (mp3FileNameCount > 0)
			{
				FileStream fs = null;
				try
				{
					Cursor = Cursors.WaitCursor;
					ArrayList displayFields;
					MP3FileDesc mp3DescRecord;
					MP3FileReader mp3FileValues;
					progressBar1.Visible = true;
					fs = new FileStream(path+@"\MP3FileDB.xml", System.IO.FileMode.Create,
						FileAccess.Write,System.IO.FileShare.None,65536);
					MP3XMLWriter Writer = new MP3XMLWriter(path,fs);
					Writer.Formatting = System.Xml.Formatting.Indented;
					Writer.WriteXMLStart();
					progressBar1.Minimum = 0;
					// The maximum is padded by a tenth of the count, truncated: 20 files give 22,
					// the loop brings the bar to 20 and it is then filled to 22; 5 files give 5
					// plus 0, so no padding.
					progressBar1.Maximum = mp3FileNameCount+(int)(mp3FileNameCount*.10);
					progressBar1.Value = 0;
					foreach (string file in mp3fileNames)
					{
						mp3FileValues = new MP3FileReader(file);
						displayFields = mp3FileValues.displayFields;
						mp3DescRecord = (MP3FileDesc)displayFields[0];
						Writer.WriteXMLRecord(mp3DescRecord);
						progressBar1.Value = progressBar1.Value + 1;
					}
					Writer.WriteXMLEnd();
					createProperFileNodes();
					setLabel(false, "Database creation successful");
					progressBar1.Value = progressBar1.Maximum;
				}
				catch (Exception ex)
				{
					// On failure the stream is closed here before the error text is shown.
					if (fs != null)
					{
						fs.Close();
					}
					setLabel(true,ex.Message);
				}
			}
			else
			{
				setLabel(true,"No mp3 files found in directory");
			}
			Cursor = Cursors.Default;
			folderTree.Focus();
		}
		/// <summary>
		/// Passes the current path to the workflow and shows the message it returns, coloured by
		/// workflow.error.
		/// </summary>
		private void appendDB()
		{
			Cursor = Cursors.WaitCursor;
			string message = workflow.appendDB(path);
			setLabel(workflow.error, message);
			Cursor = Cursors.Default;
			folderTree.Focus();
		}
		/// <summary>
		/// Asks for confirmation; only Yes proceeds, while No and Cancel just return focus to the
		/// tree. A selected database node is deleted by its own path and removed from the tree;
		/// otherwise the current folder's files are searched for the database, which is deleted and
		/// its child node removed.
		/// </summary>
		private void deleteDB()
		{
			MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel;
			DialogResult result;
			string text = "Are you sure you want the delete the mp3 database?";
			string caption = "Delete MP3 Database";
			result = MessageBox.Show(this,text,caption,buttons);
			if (result == System.Windows.Forms.DialogResult.Yes)
			{
				Cursor = Cursors.WaitCursor;
				string message = "";
				bool dbFound = false;
				if (folderTree.SelectedNode.Text.ToUpper().EndsWith("MP3FILEDB.XML"))
				{
					message = workflow.deleteDB(path);
					folderTree.SelectedNode.Remove();
					dbFound = true;
				}
				else
				{
					string[] fileNames = Directory.GetFiles(path);
					int fileNameCount = fileNames.Length;
					for (int i = fileNameCount-1; i >= 0; i--)
					{
						if (fileNames[i].ToUpper().EndsWith("MP3FILEDB.XML"))
						{
							message = workflow.deleteDB(path+@"\MP3FileDB.xml");
							// Setting i to 0 makes the next decrement end the loop, so at most one
							// delete call is made.
							i = 0;
							dbFound = true;
						}
					}
					// The child node is matched by its exact text MP3FileDB.xml, while the file
					// search above ignores case.
					for (int i = folderTree.SelectedNode.Nodes.Count-1; i >= 0; i--)
					{
						if (folderTree.SelectedNode.Nodes[i].Text == "MP3FileDB.xml")
						{
							folderTree.SelectedNode.Nodes[i].Remove();
							i = 0;
						}
					}
				}
				if (dbFound)
				{
					setLabel(workflow.error, message);
				}
				else
				{
					setLabel(true, "No mp3 database found in directory");
				}
				// The grid is unbound whatever it was showing, since it may have been showing the
				// deleted database.
				dataGrid1.DataSource = null;
				setFTToolButtons();
				Cursor = Cursors.Default;
			}
			folderTree.Focus();
		}
		/// <summary>
		/// Removes the description of the selected MP3 file, whose full path is in path, from its
		/// folder's database through the workflow.
		/// </summary>
		private void deleteEntry()
		{
			Cursor = Cursors.WaitCursor;
			string message = workflow.deleteEntry(path);
			Cursor = Cursors.Default;
			setLabel(workflow.error, message);
			folderTree.Focus();
		}
		/// <summary>
		/// Deletes the given grid row's entry from the database and then from the displayed
		/// DataSet. Only the file name from column 0 is filled in; the other fields carry their
		/// frame identifiers with empty values, so the workflow gets the file name as the key. The
		/// row is then found by file name in a new DataView sorted on File, so the grid's row
		/// number is not used for the table.
		/// </summary>
		private void deleteEntry(int row)
		{
			Cursor = Cursors.WaitCursor;
			int columnNumber = 0;
			MP3FileDesc mp3DescRecord = new MP3FileDesc(dataGrid1[row, columnNumber].ToString(),
				"TIT2","","TPE1","","TALB","","TYER","","TCON","","TRCK","","COMM","");
			string message =  workflow.deleteEntry(path, mp3DescRecord);
			//Remove from displayed data
			DataSet ds = (DataSet)dataGrid1.DataSource;
			DataTable table = ds.Tables[0];
			DataView view = new DataView(table);
			view.Sort = "File";
			int index = view.Find(mp3DescRecord.File);
			view.Delete(index);
			Cursor = Cursors.Default;
			setLabel(workflow.error, message);
			// While rows remain one stays selected; an emptied grid switches the toolbar to its
			// no-row state instead.
			if (dataGrid1.VisibleRowCount > 0)
			{
				// The list's position, which .NET's CurrentRowIndex follows: Mono's grid keeps the
				// deleted last row's index there.
				dataGrid1.Select(BindingContext[dataGrid1.DataSource, dataGrid1.DataMember].Position);
			}
			else
			{
				setGridToolButtons();
			}
			dataGrid1.Focus();
		}
		/// <summary>
		/// Switches the tree filter to MP3 files plus the database and relists the files of the
		/// selected folder, or of the folder holding the selected file. The relisting is skipped
		/// when the filter already had this value or the root is selected.
		/// </summary>
		private void rbViewMP3DB_Click(object sender, System.EventArgs e)
		{
			if (extension != "*.both")
			{
				Cursor = Cursors.WaitCursor;
				extension = "*.both";
				setLabel(false,"");
				if (folderTree.SelectedNode.Text != "My Computer")
				{
					if (Directory.Exists(path) || File.Exists(path))
					{
						createProperFileNodes();
					}
				}
				Cursor = Cursors.Default;
			}
			else
			{
				extension = "*.both";
			}
			folderTree.Focus();
			setFTToolButtons();
			if (dataGrid1.DataSource != null && dataGrid1.VisibleRowCount > 0)
			{
				// The grid's row highlight is cleared because focus has gone back to the tree.
				dataGrid1.UnSelect(dataGrid1.CurrentRowIndex);
			}
		}

		/// <summary>
		/// Same pattern for MP3 files only; with the root selected the filter is still stored and
		/// takes effect at the next listing.
		/// </summary>
		private void rbViewMP3_Click(object sender, System.EventArgs e)
		{
			if (extension != "*.mp3" && folderTree.SelectedNode.Text != "My Computer")
			{
				Cursor = Cursors.WaitCursor;
				extension = "*.mp3";
				setLabel(false,"");
				if (folderTree.SelectedNode.Text != "My Computer")
				{
					if (Directory.Exists(path) || File.Exists(path))
					{
						createProperFileNodes();
					}
				}
				Cursor = Cursors.Default;
			}
			else
			{
				extension = "*.mp3";
			}
			folderTree.Focus();
			setFTToolButtons();
			if (dataGrid1.DataSource != null && dataGrid1.VisibleRowCount > 0)
			{
				dataGrid1.UnSelect(dataGrid1.CurrentRowIndex);
			}
		}

		/// <summary>
		/// Same pattern for the database file only.
		/// </summary>
		private void rbViewDB_Click(object sender, System.EventArgs e)
		{
			if (extension != "*.xml" && folderTree.SelectedNode.Text != "My Computer")
			{
				Cursor = Cursors.WaitCursor;
				extension = "*.xml";
				setLabel(false,"");
				if (folderTree.SelectedNode.Text != "My Computer")
				{
					if (Directory.Exists(path) || File.Exists(path))
					{
						createProperFileNodes();
					}
				}
				Cursor = Cursors.Default;
			}
			else
			{
				extension = "*.xml";
			}
			folderTree.Focus();
			setFTToolButtons();
			if (dataGrid1.DataSource != null && dataGrid1.VisibleRowCount > 0)
			{
				dataGrid1.UnSelect(dataGrid1.CurrentRowIndex);
			}
		}
		/// <summary>
		/// Relists the current folder's files under the active filter: a selected file node is
		/// replaced by its folder, the file nodes are stripped from the end of the children and
		/// createFileNodes adds them again. Changing SelectedNode also runs Node_Select for the
		/// folder.
		/// </summary>
		private void createProperFileNodes()
		{
			try
			{
				//Move selected tree node up a level if mp3 file or xml db is selected
				if (folderTree.SelectedNode.ImageIndex == 4 || folderTree.SelectedNode.ImageIndex == 5)
				{
					folderTree.SelectedNode = folderTree.SelectedNode.Parent;
				}
				//Filter TreeNodes to cycle through each node to remove files from tree
				if (folderTree.SelectedNode.Nodes.Count > 0)
				{
					string fileFilter = folderTree.SelectedNode.LastNode.Text.ToUpper();
					// One pass per child; a foreach over the nodes being removed stops early
					// under Mono.
					for (int i = folderTree.SelectedNode.Nodes.Count; i > 0; i--)
					{
						// Folder nodes come before file nodes, so removing from the end until the
						// first non-file node strips just the files: children Rock, Pop, a.mp3,
						// MP3FileDB.xml lose the last two and the loop stops at Pop.
						fileFilter = folderTree.SelectedNode.LastNode.Text.ToUpper();
						if (fileFilter.EndsWith(".XML") || fileFilter.EndsWith(".MP3"))
						{
							folderTree.SelectedNode.LastNode.Remove();
						}
						else
						{
							break;
						}
					}
				}
				//Refresh tree nodes
				folderTree.BeginUpdate();                
				createFileNodes(folderTree.SelectedNode);
			}
			catch (Exception ex)
			{
				setLabel(true,ex.Message);
			}
			finally
			{
				// A listing that fails part way must not leave the tree frozen.
				folderTree.EndUpdate();
			}
		}

		/// <summary>
		/// Shows a status message, navy for information and maroon for errors; an empty message
		/// clears the line. Other methods compare lblMessage.Text later, so message wording can
		/// affect button states.
		/// </summary>
		private void setLabel(bool error, string message)
		{
			if (!error)
			{
				lblMessage.ForeColor = Color.Navy;
			}
			else
			{
				lblMessage.ForeColor = Color.Maroon;
			}
			lblMessage.Text = message;
			error = false;
		}
		/// <summary>
		/// Rebuilds the tree context menu for the selected node: an MP3 file gets append, delete
		/// and play; a database file gets view and delete; a drive with children or a folder gets
		/// create, delete and view. Any other node, such as the root, gets an empty menu.
		/// </summary>
		private void displBrowserContextMenu()
		{
			TreeNode node = folderTree.SelectedNode;
			contextBrowserMenu.MenuItems.Clear();

			if (node.Text.ToUpper().EndsWith(".MP3"))
			{
				MenuItem menuBrowserAppend = new MenuItem("&Append Description to Database",
					new EventHandler(appendDB_OnClick));
				MenuItem menuBrowserDelete = new MenuItem("&Delete Description from Database",
					new EventHandler(delete_OnClick));
				MenuItem menuBrowserLine = new MenuItem("-");
				MenuItem menuBrowserPlay = new MenuItem("&Play File",new EventHandler(PlayChecked_OnClick));
				contextBrowserMenu.MenuItems.Add(menuBrowserAppend);
				contextBrowserMenu.MenuItems.Add(menuBrowserDelete);
				contextBrowserMenu.MenuItems.Add(menuBrowserLine);
				contextBrowserMenu.MenuItems.Add(menuBrowserPlay);
			}
			else if(node.Text.ToUpper().EndsWith(".XML"))
			{
				MenuItem menuBrowserView = new MenuItem("&View Database",
					new EventHandler(viewDB_OnClick));
				MenuItem menuBrowserDelete = new MenuItem("&Delete Database...",
					new EventHandler(delete_OnClick));
				contextBrowserMenu.MenuItems.Add(menuBrowserView);
				contextBrowserMenu.MenuItems.Add(menuBrowserDelete);
			}
			else if ((node.SelectedImageIndex == 1 && node.Nodes.Count > 0) || node.SelectedImageIndex == 2)
			{
				MenuItem menuBrowserCreate = new MenuItem("&Create Database",
					new EventHandler(createDB_OnClick));
				MenuItem menuBrowserDelete = new MenuItem("&Delete Database...",
					new EventHandler(delete_OnClick));
				MenuItem menuBrowserLine = new MenuItem("-");
				MenuItem menuBrowserView = new MenuItem("&View Database",
					new EventHandler(viewDB_OnClick));
				contextBrowserMenu.MenuItems.Add(menuBrowserCreate);
				contextBrowserMenu.MenuItems.Add(menuBrowserDelete);
				contextBrowserMenu.MenuItems.Add(menuBrowserLine);
				contextBrowserMenu.MenuItems.Add(menuBrowserView);
			}
		}
		/// <summary>
		/// Adds the grid's single delete entry; dataGrid1_MouseDown clears the menu on every press,
		/// so entries do not pile up.
		/// </summary>
		private void displGridContextMenu()
		{
			MenuItem menuGridDelete = new MenuItem("&Delete Description from Database",
				new EventHandler(delete_OnClick));
			contextGridMenu.MenuItems.Add(menuGridDelete);
		}

		private void displListContextMenu()
		{
			contextListMenu.MenuItems.Clear();
			MenuItem menuListDelete = new MenuItem("&Delete Item From List",
				new EventHandler(delete_OnClick));
			MenuItem menuListLine = new MenuItem("-");
			MenuItem menuListPlay = new MenuItem("&Play File",new EventHandler(PlayChecked_OnClick));
			contextListMenu.MenuItems.Add(menuListDelete);
			contextListMenu.MenuItems.Add(menuListLine);
			contextListMenu.MenuItems.Add(menuListPlay);
		}

		protected void viewDB_OnClick(Object sender, EventArgs e) 
		{
			viewDB();
		}
		protected void createDB_OnClick(Object sender, EventArgs e)
		{
			createDB();
		}
		protected void appendDB_OnClick(Object sender, EventArgs e)
		{
			appendDB();
		}
		/// <summary>
		/// Decides what to delete from where the focus is, not from the sender: in the tree,
		/// drives, folders and the database node delete the database and an MP3 node deletes its
		/// entry; in the grid the current row's entry is deleted; in the playlist the selected item
		/// is removed. With focus anywhere else nothing happens.
		/// </summary>
		protected void delete_OnClick(Object sender, EventArgs e)
		{
			if (folderTree.ContainsFocus)
			{
				if (folderTree.SelectedNode.ImageIndex == 1 || folderTree.SelectedNode.ImageIndex == 3 ||
					folderTree.SelectedNode.ImageIndex == 5)
				{
					deleteDB();
				}
				else if (folderTree.SelectedNode.ImageIndex == 4)
				{
					deleteEntry();
				}
			}
			else if (dataGrid1.ContainsFocus)
			{
				int index = dataGrid1.CurrentRowIndex;
				deleteEntry(index);
			}
			else if (lstPlaylist.ContainsFocus)
			{
				deletePlaylistEntry();
			}
		}

		/// <summary>
		/// Opens the file in path with the program the shell associates with it, after doubling any
		/// forward slashes. path comes from the tree selection or, through the playlist's context
		/// menu, from lstPlaylist_MouseDown.
		/// </summary>
		protected void PlayChecked_OnClick(Object sender, EventArgs e)
		{
			try
			{
				string parsePath = path.Replace(@"/",@"//");
				System.Diagnostics.Process.Start(parsePath);
			}
			catch (System.Exception ex)
			{
				setLabel(true,ex.Message);
			}
			
		}

		private void folderTree_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				TreeNode node = folderTree.GetNodeAt(e.X, e.Y);
				// Right-clicking selects the node under the cursor so the context menu acts on it;
				// on empty space the selected node stays.
				if (node != null)
				{
					folderTree.SelectedNode = node;
				}
				// The menu is built after the selection changes so it matches the node under the
				// cursor; selecting that node also runs Node_Select for it.
				displBrowserContextMenu();
			}
		}

		/// <summary>
		/// Moves focus back to the tree from the grid or playlist, dimming the grid caption and row
		/// highlight, so that delete_OnClick, which goes by focus, acts on the tree.
		/// </summary>
		private void folderTree_Click(object sender, System.EventArgs e)
		{
			if (!folderTree.ContainsFocus)
			{
				dataGrid1.CaptionBackColor = SystemColors.InactiveBorder;
				if (dataGrid1.DataSource != null && dataGrid1.VisibleRowCount > 0)
				{
					dataGrid1.UnSelect(dataGrid1.CurrentRowIndex);
				}
				folderTree.Select();
				setFTToolButtons();
			}
		}

		/// <summary>
		/// Marks the grid as active and switches the toolbar to grid mode. A right-click on a cell
		/// or row header in a database view selects that row and offers the delete menu; in the
		/// single-file view the menu stays empty because it is cleared on every press.
		/// </summary>
		private void dataGrid1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			dataGrid1.CaptionBackColor = SystemColors.ActiveCaption;
			setGridToolButtons();
			contextGridMenu.MenuItems.Clear();
			if (e.Button == MouseButtons.Right && dataGrid1.CurrentRowIndex >= 0)
			{
				DataGrid.HitTestInfo hit = dataGrid1.HitTest(e.X,e.Y);
				if (hit.Type == DataGrid.HitTestType.Cell || hit.Type == DataGrid.HitTestType.RowHeader)
				{
					// labelGrid's caption doubles as the grid mode: this text is set by viewDB and
					// by selecting the database file in the tree.
					if (labelGrid.Text == "MP3 File Description Database")
					{
						dataGrid1.UnSelect(dataGrid1.CurrentRowIndex);
						dataGrid1.CurrentRowIndex = hit.Row;
						dataGrid1.Select(hit.Row);
						displGridContextMenu();
					}
				}
			}
		}

		/// <summary>
		/// In a database view a left click leaves exactly one row selected: every row of the bound
		/// list is unselected by index, then the clicked row becomes current and selected.
		/// </summary>
		private void dataGrid1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			DataGrid.HitTestInfo hit = dataGrid1.HitTest(e.X, e.Y);
			if (e.Button == MouseButtons.Left && labelGrid.Text == "MP3 File Description Database")
			{
				if (hit.Type == DataGrid.HitTestType.Cell || hit.Type == DataGrid.HitTestType.RowHeader)
				{
					for (int i = 0; i < dataGrid1.BindingContext[dataGrid1.DataSource, dataGrid1.DataMember].Count; i++)
					{
						dataGrid1.UnSelect(i);
					}
					dataGrid1.CurrentRowIndex = hit.Row;
					dataGrid1.Select(hit.Row);
				}
			}
		}

		private void groupBoxFilter_Enter(object sender, System.EventArgs e)
		{
			progressBar1.Visible = false;
		}
		/// <summary>
		/// Dispatches on the button's position in toolBar1.Buttons, which is separate from its
		/// image index, so reordering the buttons changes which case runs. Every click first clears
		/// the status line and hides the progress bar.
		/// </summary>
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			setLabel(false,"");
			progressBar1.Visible = false;
			switch (toolBar1.Buttons.IndexOf(e.Button))
			{
				case 0 : viewDB();
					break;
				case 1 : createDB();
					break;
				// Plays the whole playlist when it has items, otherwise the selected MP3 file; for
				// any other selection nothing happens.
				case 2 : if (lstPlaylist.Items.Count > 0)
						 {
							 menuPlaylistPlay_Click (sender, e);
						 }
						 else if (path.ToUpper().EndsWith(".MP3"))
						 {
							PlayChecked_OnClick(sender, e);
						 }
					break;
				case 3 : menuPlaylistCreate_Click (sender, e);
					break;
				case 4 : menuPlaylistSave_Click (sender, e);
					break;
				case 5 : appendDB();
					break;
				case 6 : delete_OnClick(sender, e);
					break;
				case 7 : //Refresh the selected treenode or update the roots
						if (folderTree.SelectedNode.ImageIndex == 0 || folderTree.SelectedNode.Text == "My Computer")
						{
							setLabel(true,"No folder or drive selected");
						}
						else
						{
							if (folderTree.SelectedNode.ImageIndex == 4 || folderTree.SelectedNode.ImageIndex == 5)
							{
								folderTree.SelectedNode = folderTree.SelectedNode.Parent;
							}
							Cursor = Cursors.WaitCursor;
							try
							{
								// Clearing first makes this a full relist from disk, unlike
								// Node_Select, which lists a folder only while it has no children.
								folderTree.SelectedNode.Nodes.Clear(); //Clear treenodes from selectednode
								string[] dirs = Directory.GetDirectories(path);
								if (dirs.Length > 0)
								{
									createDirNodes(folderTree.SelectedNode, dirs);
								}
								if (Directory.GetFiles(path).Length > 0)
								{
									createFileNodes(folderTree.SelectedNode);
								}
							}
							catch (Exception ex)
							{
								setLabel(true,ex.Message);
							}
							folderTree.EndUpdate();
							Cursor = Cursors.Default;
						}
					break;
				case 8 : menuFilePrintPrev_Click (sender, e);
					break;
				case 9 : menuHelpPgm_Click (sender, e);
					break;
			}
		}
		/// <summary>
		/// Sets toolbar and print menu states for tree mode from the selected node's kind: nothing
		/// for the root, ImageIndex 2 or the empty-drive message; view, create, delete and refresh
		/// for drives and folders; play, append, delete and refresh for MP3 files; view, delete and
		/// refresh for the database. Print needs a bound grid with visible rows, and play is turned
		/// on afterwards whenever the playlist has items.
		/// </summary>
		private void setFTToolButtons()
		{
			if (folderTree.SelectedNode.ImageIndex == 0 || folderTree.SelectedNode.ImageIndex == 2 ||
				lblMessage.Text == "No files or directories available")
			{
				tlView.Enabled = false;
				tlPlay.Enabled = false;
				tlCreate.Enabled = false;
				tlAppend.Enabled = false;
				tlDelete.Enabled = false;
				tlRefresh.Enabled = false;
				tlPrint.Enabled = false;
				menuFilePrint.Enabled = false;
				menuFilePrintPrev.Enabled = false;
			}
			else if (folderTree.SelectedNode.ImageIndex == 1 || folderTree.SelectedNode.ImageIndex == 3)
			{
				tlView.Enabled = true;
				tlPlay.Enabled = false;
				tlCreate.Enabled = true;
				tlAppend.Enabled = false;
				tlDelete.Enabled = true;
				tlRefresh.Enabled = true;
				if (dataGrid1.DataSource != null && dataGrid1.VisibleRowCount > 0)
				{
					tlPrint.Enabled = true;
					menuFilePrint.Enabled = true;
					menuFilePrintPrev.Enabled = true;
				}
				else
				{
					tlPrint.Enabled = false;
					menuFilePrint.Enabled = false;
					menuFilePrintPrev.Enabled = false;
				}
			}
			else if (folderTree.SelectedNode.ImageIndex == 4)
			{
				tlView.Enabled = false;
				tlPlay.Enabled = true;
				tlCreate.Enabled = false;
				tlAppend.Enabled = true;
				tlDelete.Enabled = true;
				tlRefresh.Enabled = true;
				if (dataGrid1.DataSource != null && dataGrid1.VisibleRowCount > 0)
				{
					tlPrint.Enabled = true;
					menuFilePrint.Enabled = true;
					menuFilePrintPrev.Enabled = true;
				}
				else
				{
					tlPrint.Enabled = false;
					menuFilePrint.Enabled = false;
					menuFilePrintPrev.Enabled = false;
				}
			}
			else if (folderTree.SelectedNode.ImageIndex == 5)
			{
				tlView.Enabled = true;
				tlPlay.Enabled = false;
				tlCreate.Enabled = false;
				tlAppend.Enabled = false;
				tlDelete.Enabled = true;
				tlRefresh.Enabled = true;
				if (dataGrid1.DataSource != null && dataGrid1.VisibleRowCount > 0)
				{
					tlPrint.Enabled = true;
					menuFilePrint.Enabled = true;
					menuFilePrintPrev.Enabled = true;
				}
				else
				{
					tlPrint.Enabled = false;
					menuFilePrint.Enabled = false;
					menuFilePrintPrev.Enabled = false;
				}
			}
			if (lstPlaylist.Items.Count > 0)
			{
				tlPlay.Enabled = true;
			}
		}
		/// <summary>
		/// Grid mode: delete and print follow whether the grid is bound with visible rows; view,
		/// create, append, refresh and save are off, and play is off unless the playlist has items.
		/// </summary>
		private void setGridToolButtons()
		{
			if (dataGrid1.DataSource != null && dataGrid1.VisibleRowCount > 0)
			{
				tlView.Enabled = false;
				tlCreate.Enabled = false;
				tlPlay.Enabled = false;
				tlPlaylist.Enabled = true;
				tlSave.Enabled = false;
				tlAppend.Enabled = false;
				tlDelete.Enabled = true;
				tlRefresh.Enabled = false;
				tlPrint.Enabled = true;
				menuFilePrint.Enabled = true;
				menuFilePrintPrev.Enabled = true;
			}
			else
			{
				tlView.Enabled = false;
				tlCreate.Enabled = false;
				tlPlay.Enabled = false;
				tlPlaylist.Enabled = true;
				tlSave.Enabled = false;
				tlAppend.Enabled = false;
				tlDelete.Enabled = false;
				tlRefresh.Enabled = false;
				tlPrint.Enabled = false;
				menuFilePrint.Enabled = false;
				menuFilePrintPrev.Enabled = false;
			}
			if (lstPlaylist.Items.Count > 0)
			{
				tlPlay.Enabled = true;
			}
		}

		/// <summary>
		/// Playlist mode. Delete needs a selected item with focus in the list or its arrow buttons,
		/// and the arrows are enabled for two or more items with exactly one selected. With an
		/// empty list save, play and clear are off. It also makes the quit and arrow buttons
		/// visible, so any caller that wants them hidden must hide them afterwards.
		/// </summary>
		private void setPlaylistButtons()
		{
			tlView.Enabled = false;
			tlCreate.Enabled = false;
			tlPlaylist.Enabled = true;
			tlAppend.Enabled = false;
			if (lstPlaylist.Items.Count > 0)
			{
				if (lstPlaylist.SelectedItems.Count > 0 && 
					(lstPlaylist.Focused || btnUp.Focused || btnDown.Focused))
				{
					tlDelete.Enabled = true;
				}
				else
				{
					tlDelete.Enabled = false;
				}
				tlSave.Enabled = true;
				tlPlay.Enabled = true;
				menuPlaylistPlay.Enabled = true;
				menuPlaylistSave.Enabled = true;
				menuPlaylistClear.Enabled = true;
				if (lstPlaylist.Items.Count > 1 && lstPlaylist.SelectedItems.Count == 1)
				{
					btnUp.Enabled = true;
					btnDown.Enabled = true;
				}
				else
				{
					btnUp.Enabled = false;
					btnDown.Enabled = false;
				}
			}
			else
			{
				tlDelete.Enabled = false;
				tlSave.Enabled = false;
				tlPlay.Enabled = false;
				menuPlaylistPlay.Enabled = false;
				menuPlaylistSave.Enabled = false;
				menuPlaylistClear.Enabled = false;
			}
			tlRefresh.Enabled = false;
			tlPrint.Enabled = false;
			menuFilePrint.Enabled = false;
			menuFilePrintPrev.Enabled = false;
			menuPlaylistQuit.Enabled = true;
			menuPlaylistLock.Enabled = true;
			menuPlaylistUnlock.Enabled = true;
			btnQuitPlaylist.Visible = true;
			btnUp.Visible = true;
			btnDown.Visible = true;
		}
		/// <summary>
		/// Opens the help window only while PgmHelpForm.pgmHelpLoaded is false, so repeated clicks
		/// do not stack copies; the flag is a static member of PgmHelpForm.
		/// </summary>
		private void menuHelpPgm_Click(object sender, System.EventArgs e)
		{
			if (!PgmHelpForm.pgmHelpLoaded)
			{
				Form newForm = new PgmHelpForm();
				newForm.Show();
			}
		}

		private void menuHelpAbout_Click(object sender, System.EventArgs e)
		{
			if (!HelpAboutForm.helpAboutLoaded)
			{
				Form newForm = new HelpAboutForm();
				newForm.Show();
			}
		}

		/// <summary>
		/// Previews the grid through DataGridPrintDoc. Margins are in hundredths of an inch: half
		/// an inch on the left, right and top and 0.3 inch at the bottom.
		/// </summary>
		private void menuFilePrintPrev_Click(object sender, System.EventArgs e)
		{
			if (dataGrid1.DataSource != null)
			{
				DataGridPrintDoc document = new DataGridPrintDoc(dataGrid1);
				document.DefaultPageSettings.Margins = new Margins(50,50,50,30);
				document.DocumentName = "MP3 File Description Report";
				PrintPreviewDialog dialog = new PrintPreviewDialog();
				dialog.Document = document;
				dialog.Icon = this.Icon;
				dialog.ShowDialog(this);
			}
			else
			{
				setLabel(true, "No values in MP3 File Descriptions view area to preview");
			}
		}

		/// <summary>
		/// The dialog starts with page 1 to 1 offered; only when the user chooses a page range is
		/// it passed to setPrintRange, otherwise the document prints with its own range.
		/// </summary>
		private void menuFilePrint_Click(object sender, System.EventArgs e)
		{
			if (dataGrid1.DataSource != null)
			{
				DataGridPrintDoc document = new DataGridPrintDoc(dataGrid1);
				document.DefaultPageSettings.Margins = new Margins(50,50,50,30);
				PrintDialog dialog = new PrintDialog();
				dialog.Document = document;
				dialog.AllowSomePages = true;
				dialog.PrinterSettings.FromPage = 1;
				dialog.PrinterSettings.ToPage = 1;
				dialog.Document.DocumentName = "MP3 File Description Report";
				DialogResult result = dialog.ShowDialog(this);
				if (result == DialogResult.OK)
				{
					if (dialog.PrinterSettings.PrintRange == PrintRange.SomePages)
					{
						document.setPrintRange(dialog.PrinterSettings.FromPage,dialog.PrinterSettings.ToPage);
					}
					document.Print();
				}
			}
			else
			{
				setLabel(true, "No values in MP3 File Descriptions view area to print");
			}
		}

		private void menuFileExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Starts an empty playlist and shows the panel; initializePlaylist runs before the new
		/// list is made, so it clears the old list while that is still bound.
		/// </summary>
		private void menuPlaylistCreate_Click(object sender, System.EventArgs e)
		{
			initializePlaylist();
			playlistItems = new ArrayList();
			displayPlaylist();
			btnUp.Enabled = false;
			btnDown.Enabled = false;
		}
		/// <summary>
		/// Appends the file in path, shown by the name after the last separator, then rebinds the
		/// list box; the binding is removed before Items is cleared because a bound ListBox does
		/// not allow its Items to be changed. If nothing was selected before, the selection made by
		/// rebinding is cleared.
		/// </summary>
		private void addPlaylist()
		{
			playlistItems.Add(new PlaylistItem(path.Substring(path.LastIndexOf(Path.DirectorySeparatorChar)+1),path));
			bool selected;
			if (lstPlaylist.SelectedItems.Count > 0)
			{
				selected = true;
			}
			else
			{
				selected = false;
			}
			lstPlaylist.DataSource = null;
			lstPlaylist.DisplayMember = null;
			lstPlaylist.ValueMember = null;
			lstPlaylist.Items.Clear();
			setPlaylistSource();
			if (!selected)
			{
				lstPlaylist.ClearSelected();
			}
			setPlaylistButtons();
		}
		/// <summary>
		/// Removes the selected entry and rebinds to a fresh copy of the shortened list. It needs
		/// an item selected, since SelectedIndex goes straight to RemoveAt.
		/// </summary>
		private void deletePlaylistEntry()
		{
			if (playlistItems.Count > 0)
			{
				int index = lstPlaylist.SelectedIndex;
				playlistItems.RemoveAt(index);
				lstPlaylist.DataSource = null;
				lstPlaylist.DisplayMember = null;
				lstPlaylist.ValueMember = null;
				if (playlistItems.Count == 0)
				{
					lstPlaylist.Items.Clear();
				}
				else if (playlistItems.Count > 0)
				{
					playlistItems = new ArrayList(playlistItems);
					lstPlaylist.BeginUpdate();
					setPlaylistSource();
					// The selection stays at the same position or moves to the new last item: with
					// three items, deleting index 2 leaves two and selects index 1.
					if (index < playlistItems.Count)
					{
						lstPlaylist.SelectedIndex = index;
					}
					else if (index >= playlistItems.Count)
					{
						lstPlaylist.SelectedIndex = index-1;
					}
					lstPlaylist.EndUpdate();
				}
				setPlaylistButtons();
			}
			else
			{
				setLabel(true,"There are no Playlist files to delete");
			}
		}

		/// <summary>
		/// Empties the list and its name and unlocks it, so selecting MP3 files in the tree adds to
		/// it again.
		/// </summary>
		private void menuPlaylistClear_Click(object sender, System.EventArgs e)
		{
			initializePlaylist();
			lblPlaylistName.Text = "";
			setLabel(false,"");
			menuPlaylistUnlock_Click(sender, e);
			btnUp.Enabled = false;
			btnDown.Enabled = false;
		}

		/// <summary>
		/// Writes every listed path, in list order, to default.m3u in the current working
		/// directory, overwriting that file, and opens it with its associated program.
		/// </summary>
		private void menuPlaylistPlay_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (lstPlaylist.Items.Count > 0)
				{
					PlaylistItem playItem;
					FileStream fsPlay = File.Create("default.m3u");
					StreamWriter swPlay = new StreamWriter(fsPlay);
					for (int i = 0; i < lstPlaylist.Items.Count; i++)
					{
						playItem = (PlaylistItem)lstPlaylist.Items[i];
						swPlay.WriteLine(playItem.pathItem);
					}
					// Closing the writer flushes and closes the file before the player is started
					// on it.
					swPlay.Close();
					System.Diagnostics.Process.Start("default.m3u");
				}
				else
				{
					setLabel(true,"There are no Playlist files to play");
				}
			}
			catch (System.Exception ex)
			{
				setLabel(true,ex.Message);
			}
		}

		/// <summary>
		/// Hides the playlist panel, unlocks and empties the list and returns the toolbar to tree
		/// mode. initializePlaylist shows the quit and arrow buttons through setPlaylistButtons,
		/// which is why they are hidden again after it.
		/// </summary>
		private void menuPlaylistClose_Click(object sender, System.EventArgs e)
		{
			lblPlaylist.Visible = false;
			lstPlaylist.Visible = false;
			lblPlaylistName.Text = "";
			lblPlaylistName.Visible = false;
			menuPlaylistPlay.Enabled = false;
			chkLockPlaylist.Checked = false;
			chkLockPlaylist.Visible = false;
			menuPlaylistClear.Enabled = false;
			menuPlaylistSave.Enabled = false;
			chkLockPlaylist.Visible = false;
			initializePlaylist();
			menuPlaylistQuit.Enabled = false;
			menuPlaylistUnlock.Enabled = false;
			menuPlaylistLock.Enabled = false;
			btnQuitPlaylist.Visible = false;
			btnUp.Visible = false;
			btnDown.Visible = false;
			setFTToolButtons();
		}

		/// <summary>
		/// Writes an M3U file as one path per line; any other name is written as PLS with a
		/// [playlist] header, a PlaylistName line, numbered File entries, NumberOfEntries and
		/// Version=1.
		/// </summary>
		private void menuPlaylistSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (lstPlaylist.Items.Count > 0)
				{
					SaveFileDialog dialog = new SaveFileDialog();
					dialog.Filter = "M3U Format (*.m3u)|*.m3u|Playlist Format (*.pls)|*.pls";
					DialogResult result = dialog.ShowDialog();
					if (result == DialogResult.OK)
					{
						FileStream fs = File.Create(dialog.FileName);
						StreamWriter sw = new StreamWriter(fs);
						PlaylistItem pl;
						//Determine type of playlist as M3U
						if (dialog.FileName.ToUpper().EndsWith(".M3U"))
						{
							for (int i = 0; i < lstPlaylist.Items.Count; i++)
							{
								pl = (PlaylistItem)lstPlaylist.Items[i];
								sw.WriteLine(pl.pathItem);
							}
						}
						//or as PLS file
						else
						{
							sw.WriteLine("[playlist]");
							// The playlist name is the file name minus its four-character
							// extension: "C:\Lists\Road.pls" gives "Road".
							int poslast = dialog.FileName.LastIndexOf(Path.DirectorySeparatorChar)+1;
							sw.WriteLine("PlaylistName=" + dialog.FileName.Substring(poslast,dialog.FileName.Length-poslast-4));
							int cnt = 0;
							for (;cnt < lstPlaylist.Items.Count; cnt++)
							{
								pl = (PlaylistItem)lstPlaylist.Items[cnt];
								sw.WriteLine("File" + (cnt+1) + "=" + pl.pathItem);
							}
							// cnt equals the item count once the loop ends, for example 3 after
							// File1 to File3.
							sw.WriteLine("NumberOfEntries=" + cnt);
							sw.WriteLine("Version=1");
						}
						sw.Close();
					}
				}
				else
				{
					setLabel(true,"There are no Playlist files to save");
				}
			}
			catch (System.Exception ex)
			{
				setLabel(true,ex.Message);
			}
		}

		/// <summary>
		/// Replaces the playlist with one read from an M3U or PLS file and then locks it, so
		/// browsing files no longer appends to it. The shown name comes from the M3U file name or
		/// from the second line of a PLS file.
		/// </summary>
		private void menuPlaylistOpen_Click(object sender, System.EventArgs e)
		{
			StreamReader sr = null;
			try
			{
				OpenFileDialog dialog = new OpenFileDialog();
				dialog.Filter = "M3U Format (*.m3u)|*.m3u|Playlist Format (*.pls)|*.pls";
				DialogResult result = dialog.ShowDialog();
				if (result == DialogResult.OK)
				{
					FileStream fs = File.OpenRead(dialog.FileName);
					sr = new StreamReader(fs);
					string line = "";
					playlistItems = new ArrayList();
					if (dialog.FileName.ToUpper().EndsWith(".M3U"))
					{
						initializePlaylist();
						int position = dialog.FileName.LastIndexOf(Path.DirectorySeparatorChar)+1;
						lblPlaylistName.Text = dialog.FileName.Substring(position,dialog.FileName.Length-position-4);
						line = sr.ReadLine();
						lstPlaylist.BeginUpdate();
						while (line != null)
						{
							// Lines starting with '#' and blank lines are skipped. Each remaining
							// line is a path whose display text is the part after the last
							// folder separator.
							if (!line.StartsWith("#") && line != "")
							{
								playlistItems.Add(new PlaylistItem(line.Substring(line.LastIndexOf(Path.DirectorySeparatorChar)+1),line));
							}
							line = sr.ReadLine();
						}
					}
					else
					{
						// The first line is skipped as the header and the second is read as the
						// name line; the text after its last '=' becomes the shown name.
						initializePlaylist();
						line = sr.ReadLine();
						line = sr.ReadLine();
						line = line.Substring(line.LastIndexOf("=")+1);
						lblPlaylistName.Text = line;
						line = sr.ReadLine();
						lstPlaylist.BeginUpdate();
						while (line != null)
						{
							if (line.ToUpper().StartsWith("FILE"))
							{
								// For example "File2=C:\M\a.mp3" gives the path "C:\M\a.mp3" and
								// the display text "a.mp3".
								line = line.Substring(line.LastIndexOf("=")+1);
								playlistItems.Add(new PlaylistItem(line.Substring(line.LastIndexOf(Path.DirectorySeparatorChar)+1),line));
							}
							line = sr.ReadLine();
						}
					}
					if (playlistItems.Count > 0)
					{
						setPlaylistSource();
					}
					else
					{
						setLabel(true,"There are no files in this Playlist");
					}
					setPlaylistButtons();
					sr.Close();
					displayPlaylist();
					menuPlaylistPlay.Enabled = true;
					menuPlaylistLock_Click(sender, e);
					lstPlaylist.ClearSelected();
					lstPlaylist.Focus();
					lstPlaylist.EndUpdate();
				}
			}
			catch (System.Exception ex)
			{
				setLabel(true,ex.Message);
			}
			finally
			{
				if (sr != null)
				{
					sr.Close();
				}
			}
		}
		/// <summary>
		/// Unbinds and empties the list box. playlistItems is cleared only when the list was bound,
		/// that is when DisplayMember is "DisplayItem", which also means playlistItems is not null.
		/// </summary>
		private void initializePlaylist()
		{
			if (lstPlaylist.DisplayMember == "DisplayItem")
			{
				playlistItems.Clear();
			}
			lstPlaylist.DataSource = null;
			lstPlaylist.DisplayMember = null;
			lstPlaylist.ValueMember = null;
			lstPlaylist.Items.Clear();
			setPlaylistButtons();
			lblPlaylistName.Text = "";
		}

		/// <summary>
		/// Binds lstPlaylist to playlistItems, showing DisplayItem and taking PathItem as the
		/// value; an ArrayList raises no change events, so callers unbind and rebind after each
		/// change to refresh what is shown.
		/// </summary>
		private void setPlaylistSource()
		{
			lstPlaylist.DataSource = playlistItems;
			lstPlaylist.DisplayMember = "DisplayItem";
			lstPlaylist.ValueMember = "PathItem";
		}

		/// <summary>
		/// A checked lock stops Node_Select from appending files, and the arrow buttons are
		/// disabled so the order stays fixed.
		/// </summary>
		private void menuPlaylistLock_Click(object sender, System.EventArgs e)
		{
			chkLockPlaylist.Checked = true;
			btnUp.Enabled = false;
			btnDown.Enabled = false;
		}

		private void menuPlaylistUnlock_Click(object sender, System.EventArgs e)
		{
			chkLockPlaylist.Checked = false;
		}
		/// <summary>
		/// Shows the playlist panel and always starts it unlocked.
		/// </summary>
		private void displayPlaylist()
		{
			lblPlaylist.Visible = true;
			lstPlaylist.Visible = true;
			lblPlaylistName.Visible = true;
			chkLockPlaylist.Checked = false;
			chkLockPlaylist.Visible = true;
		}

		private void btnQuitPlaylist_Click(object sender, System.EventArgs e)
		{
			menuPlaylistClose_Click(sender, e);
			setLabel(false,"");
		}

		/// <summary>
		/// Swaps the selected item with the one above by remove-and-insert steps: for A, B, C with
		/// C selected, removing index 2 gives A, B, inserting B gives A, B, B, removing index 1
		/// gives A, B and inserting C gives A, C, B, and index 1 is then selected.
		/// </summary>
		private void btnUp_Click(object sender, System.EventArgs e)
		{
			if (lstPlaylist.SelectedIndex > 0)
			{
				int selectIndex = lstPlaylist.SelectedIndex;
				PlaylistItem swapItem1 = (PlaylistItem)lstPlaylist.Items[selectIndex];
				PlaylistItem swapItem2 = (PlaylistItem)lstPlaylist.Items[selectIndex-1];
				lstPlaylist.BeginUpdate();
				playlistItems.RemoveAt(selectIndex);
				playlistItems.Insert(selectIndex,swapItem2);
				playlistItems.RemoveAt(selectIndex-1);
				playlistItems.Insert(selectIndex-1,swapItem1);
				lstPlaylist.DataSource = null;
				lstPlaylist.DisplayMember = null;
				lstPlaylist.ValueMember = null;
				lstPlaylist.Items.Clear();
				setPlaylistSource();
				lstPlaylist.SelectedIndex = selectIndex-1;
				lstPlaylist.Focus();
				lstPlaylist.EndUpdate();
			}
			setPlaylistButtons();
		}

		/// <summary>
		/// Swaps the selected item with the one below: for A, B, C with A selected, removing index
		/// 0 gives B, C, inserting B gives B, B, C, removing index 1 gives B, C and inserting A
		/// gives B, A, C, and index 1 is then selected.
		/// </summary>
		private void btnDown_Click(object sender, System.EventArgs e)
		{
			if (lstPlaylist.SelectedIndex >= 0 && lstPlaylist.SelectedIndex < lstPlaylist.Items.Count-1)
			{
				int selectIndex = lstPlaylist.SelectedIndex;
				PlaylistItem swapItem1 = (PlaylistItem)lstPlaylist.Items[selectIndex];
				PlaylistItem swapItem2 = (PlaylistItem)lstPlaylist.Items[selectIndex+1];
				lstPlaylist.BeginUpdate();
				playlistItems.RemoveAt(selectIndex);
				playlistItems.Insert(selectIndex,swapItem2);
				playlistItems.RemoveAt(selectIndex+1);
				playlistItems.Insert(selectIndex+1,swapItem1);
				lstPlaylist.DataSource = null;
				lstPlaylist.DisplayMember = null;
				lstPlaylist.ValueMember = null;
				lstPlaylist.Items.Clear();
				setPlaylistSource();
				lstPlaylist.SelectedIndex = selectIndex+1;
				lstPlaylist.Focus();
				lstPlaylist.EndUpdate();
			}
			setPlaylistButtons();
		}

		/// <summary>
		/// After the general button refresh, the arrows follow only the counts: fewer than two
		/// items or no selection disables them, otherwise both are enabled whatever the lock state.
		/// </summary>
		private void chkLockPlaylist_Click(object sender, System.EventArgs e)
		{
			setPlaylistButtons();
			if (lstPlaylist.Items.Count < 2 || lstPlaylist.SelectedItems.Count == 0)
			{
				btnUp.Enabled = false;
				btnDown.Enabled = false;
			}
			else
			{
				btnUp.Enabled = true;
				btnDown.Enabled = true;
			}
		}

		/// <summary>
		/// Maps the eight column styles onto the bound DataSet's first table by position, so that
		/// table needs at least eight columns in the order file, title, artist, album, year, genre,
		/// track, comment. Only the file column is read-only by style; the others follow the grid's
		/// ReadOnly.
		/// </summary>
		private void setCustomDataTableStyle()
		{
			DataTable table = ((DataSet)dataGrid1.DataSource).Tables[0];
			dataGridTableStyle1.MappingName = table.TableName;
			dataGridTableStyle1.RowHeaderWidth = 0;
			dataGridTableStyle1.AlternatingBackColor = SystemColors.Info;

			dataGridTextBoxFile.MappingName = table.Columns[0].ColumnName;
			dataGridTextBoxFile.HeaderText = table.Columns[0].ColumnName;
			dataGridTextBoxFile.Width = 100;
			dataGridTextBoxFile.ReadOnly = true;

			dataGridTextBoxTitle.MappingName = table.Columns[1].ColumnName;
			dataGridTextBoxTitle.HeaderText = table.Columns[1].ColumnName;
			dataGridTextBoxTitle.Width = 150;

			dataGridTextBoxArtist.MappingName = table.Columns[2].ColumnName;
			dataGridTextBoxArtist.HeaderText = table.Columns[2].ColumnName;
			dataGridTextBoxArtist.Width = 125;

			dataGridTextBoxAlbum.MappingName = table.Columns[3].ColumnName;
			dataGridTextBoxAlbum.HeaderText = table.Columns[3].ColumnName;
			dataGridTextBoxAlbum.Width = 150;

			dataGridTextBoxYear.MappingName = table.Columns[4].ColumnName;
			dataGridTextBoxYear.HeaderText = table.Columns[4].ColumnName;
			dataGridTextBoxYear.Width = 50;

			dataGridTextBoxGenre.MappingName = table.Columns[5].ColumnName;
			dataGridTextBoxGenre.HeaderText = table.Columns[5].ColumnName;
			dataGridTextBoxGenre.Width = 50;

			dataGridTextBoxTrack.MappingName = table.Columns[6].ColumnName;
			dataGridTextBoxTrack.HeaderText = table.Columns[6].ColumnName;
			dataGridTextBoxTrack.Width = 50;

			dataGridTextBoxComment.MappingName = table.Columns[7].ColumnName;
			dataGridTextBoxComment.HeaderText = table.Columns[7].ColumnName;
			dataGridTextBoxComment.Width = 134;
		}

		/// <summary>
		/// In an editable grid any cell change shows the save button. Entering column 5 opens the
		/// genre picker seeded with row 0's genre; the picker's Text after it closes is taken as
		/// the chosen name, "None" clears the cell, and the current cell is set back to row 0,
		/// column 5.
		/// </summary>
		private void dataGrid1_CurrentCellChanged(object sender, System.EventArgs e)
		{
			if (!dataGrid1.ReadOnly)
			{
				btnSaveDesc.Visible = true;
			}

			if (dataGrid1.CurrentCell.ColumnNumber == 5 && !dataGrid1.ReadOnly)
			{
				Form genreForm = new GenreSelectForm(dataGrid1[0,dataGrid1.CurrentCell.ColumnNumber].ToString());
				genreForm.ShowDialog();
				string genreName = genreForm.Text;
				if (genreName == "None")
				{
					dataGrid1[0,dataGrid1.CurrentCell.ColumnNumber] = "";
				}
				else
				{
					dataGrid1[0,dataGrid1.CurrentCell.ColumnNumber] = genreName;
				}
				DataGridCell cell = new DataGridCell(0,5);
				dataGrid1.CurrentCell = cell;
			}
		}

		/// <summary>
		/// Re-reads the file's tags, validates the edited cell and sends the workflow only the
		/// frames whose grid value differs from the file. Row 0 of Values holds frame identifiers
		/// and row 1 the new texts from grid row 0; only these two rows of the 8 by 8 array are
		/// filled.
		/// </summary>
		private void btnSaveDesc_Click(object sender, System.EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			MP3FileReader mp3FileValues = new MP3FileReader(path);
			bool error = editDataGridCells(mp3FileValues);
			if (!error)
			{
				string message = "";
				ArrayList displayFields = mp3FileValues.displayFields;
				MP3FileDesc mp3DescRecord = (MP3FileDesc)displayFields[0];

				ArrayList updateFields = new ArrayList();
				string[,] Values = new string[8,8];
				Values[0,0] = "File";
				Values[0,1] = "TIT2";
				Values[0,2] = "TPE1";
				Values[0,3] = "TALB";
				// Tags whose version starts with 2.4 keep the year in TDRC, all others in TYER,
				// and the same choice is made for updateFields below.
				if (!mp3FileValues.version.StartsWith("2.4"))
				{
					Values[0,4] = "TYER";
				}
				else
				{
					Values[0,4] = "TDRC";
				}
				Values[0,5] = "TCON";
				Values[0,6] = "TRCK";
				Values[0,7] = "COMM";
				Values[1,0] = mp3DescRecord.File;
				for (int i = 1; i < Values.GetLength(1); i++)
				{
					Values[1,i] =  dataGrid1[0,i].ToString();
				}
				// For example, if only the artist was edited, updateFields holds just TPE1 when it
				// is passed to updateMP3Values.
				if (mp3DescRecord.Title != Values[1,1])
				{
					updateFields.Add("TIT2");
				}
				if (mp3DescRecord.Artist != Values[1,2])
				{
					updateFields.Add("TPE1");
				}
				if (mp3DescRecord.Album != Values[1,3])
				{
					updateFields.Add("TALB");
				}
				if (mp3DescRecord.Year != Values[1,4])
				{
					if (!mp3FileValues.version.StartsWith("2.4"))
					{
						updateFields.Add("TYER");
					}
					else
					{
						updateFields.Add("TDRC");
					}
				}
				if (mp3DescRecord.Genre != Values[1,5])
				{
					updateFields.Add("TCON");
				}
				if (mp3DescRecord.Track != Values[1,6])
				{
					updateFields.Add("TRCK");
				}
				if (mp3DescRecord.Comment != Values[1,7])
				{
					updateFields.Add("COMM");
				}
				if (updateFields.Count > 0)
				{
					message = workflow.updateMP3Values(path, mp3FileValues, Values, updateFields);
					if (!workflow.error)
					{
						setLabel(false, message);
					}
					else
					{
						setLabel(true, message);
					}
				}
				else
				{
					setLabel(true, "No file description values changed");
				}
			}
			Cursor = Cursors.Default;
		}
		/// <summary>
		/// Checks only the current cell against version 1.x tag limits and returns true when it
		/// fails; tags of other versions pass unchecked. A failure shows a warning and moves the
		/// grid back to the offending cell in row 0.
		/// </summary>
		private bool editDataGridCells(MP3FileReader mp3FileValues)
		{
			setLabel(false,"");
			bool error = false;
			//only valid length edit checks are applied to v1.x tags for title, artist, album, year, and comments
			//genre is validated against the genre list
			//track is checked by type conversion and valid track range
			//mp3 file name field is unable to be edited and is set to be read only
			if (mp3FileValues.version.StartsWith("1."))
			{
				DataGridCell cell = dataGrid1.CurrentCell;
				switch (cell.ColumnNumber)
				{
					case 0 : System.Windows.Forms.MessageBox.Show("Can't edit file name","Description Edit",System.Windows.Forms.MessageBoxButtons.OK,
							 System.Windows.Forms.MessageBoxIcon.Warning);
						error = true;
						break;
					// Title, artist and album are limited to 30 characters and the year to 4.
					case 1 : if (dataGrid1[0,1].ToString().Length > 30)
							 {
								 System.Windows.Forms.MessageBox.Show("Version 1.x Title limited to 30 characters",
									 "Description Edit",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
								 error = true;
								 DataGridCell titleCell = new DataGridCell(0,1);
								 dataGrid1.CurrentCell = titleCell;
								 dataGrid1.Select();
							 }
						break;
					case 2 : if (dataGrid1[0,2].ToString().Length > 30)
							 {
								 System.Windows.Forms.MessageBox.Show("Version 1.x Artist limited to 30 characters","Description Edit",
									 System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
								 error = true;
								 DataGridCell artistCell = new DataGridCell(0,2);
								 dataGrid1.CurrentCell = artistCell;
								 dataGrid1.Select();
							 }
						break;
					case 3 : if (dataGrid1[0,3].ToString().Length > 30)
							 {
								 System.Windows.Forms.MessageBox.Show("Version 1.x Album limited to 30 characters","Description Edit",
									 System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
								 error = true;
								 DataGridCell albumCell = new DataGridCell(0,3);
								 dataGrid1.CurrentCell = albumCell;
								 dataGrid1.Select();
							 }
						break;
					case 4 : if (dataGrid1[0,4].ToString().Length > 4)
							 {
								 System.Windows.Forms.MessageBox.Show("Version 1.x Year limited to 4 characters","Description Edit",
									 System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
								 error = true;
								 DataGridCell yearCell = new DataGridCell(0,4);
								 dataGrid1.CurrentCell = yearCell;
								 dataGrid1.Select();
							 }
						break;
					// A non-empty genre whose code comes back as "255" is handled as not in the
					// list; the picker opens and its choice is written into the cell, but the
					// result still counts as a failure, so btnSaveDesc_Click saves nothing this
					// time.
					case 5 : Genre genre = new Genre();
							 string genreCode = genre.getGenreCode(dataGrid1[0,5].ToString());
							 if (dataGrid1[0,5].ToString().Length > 0 && genreCode == "255")
							 {
								 System.Windows.Forms.MessageBox.Show("Version 1.x Genre must come from list","Description Edit",
									 System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
								 error = true;
								 Form genreForm = new GenreSelectForm();
								 genreForm.ShowDialog();
								 string genreName = genreForm.Text;
								 dataGrid1[0,5] = genreName;
								 DataGridCell genreCell = new DataGridCell(0,5);
								 dataGrid1.CurrentCell = genreCell;
							 }
						break;
					// Convert.ToByte accepts 0 to 255: "12" passes, "0" fails the range test, and
					// "300" or "abc" throws and lands in the catch with the same message. An empty
					// track passes.
					case 6 : try 
							 {
								int track = 0;
								if (dataGrid1[0,6].ToString() != "")
								{
									track = Convert.ToByte(dataGrid1[0,6].ToString(),10);
								}
								if (dataGrid1[0,6].ToString() != "")
								{
									if (track <= 0 || track >= 256)
									{
										System.Windows.Forms.MessageBox.Show("Version 1.x Track must be greater than 0 and less than 256",
											"Description Edit",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
										error = true;
										DataGridCell trackCell = new DataGridCell(0,6);
										dataGrid1.CurrentCell = trackCell;
										dataGrid1.Select();
									}
								}
							 }
							 catch
							 {
								 System.Windows.Forms.MessageBox.Show("Version 1.x Track must be greater than 0 and less than 256",
									 "Description Edit",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
								 error = true;
								 DataGridCell trackCell = new DataGridCell(0,6);
								 dataGrid1.CurrentCell = trackCell;
								 dataGrid1.Select();
							 }
						break;
					// A version starting with 1.1 allows 28 characters for the comment, any other
					// 1.x version 30.
					case 7 : if (mp3FileValues.version.StartsWith("1.1"))
							 {
								 if (dataGrid1[0,7].ToString().Length > 28)
								 {
									 System.Windows.Forms.MessageBox.Show("Version 1.1 Comment limited to 28 characters",
										 "Description Edit",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
									 error = true;
									 DataGridCell commentCell = new DataGridCell(0,7);
									 dataGrid1.CurrentCell = commentCell;
									 dataGrid1.Select();
								 }
							 }
							 else
							 {
								 if (dataGrid1[0,7].ToString().Length > 30)
								 {
									 System.Windows.Forms.MessageBox.Show("Version 1.0 Comment limited to 30 characters",
										 "Description Edit",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
									 error = true;
									 DataGridCell commentCell = new DataGridCell(0,7);
									 dataGrid1.CurrentCell = commentCell;
									 dataGrid1.Select();
								 }
							 }
						break;
				}
			}
			return error;
		}

		/// <summary>
		/// Paints every playlist row itself: the selected row is highlighted while focus is in the
		/// list or its arrow buttons and drawn grey otherwise, and the text colour follows the same
		/// test. Nothing is drawn while the list is unbound, so the cast to PlaylistItem only meets
		/// bound entries.
		/// </summary>
		private void lstPlaylist_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			if (lstPlaylist.DataSource != null)
			{
				e.DrawFocusRectangle();
				if (lstPlaylist.SelectedIndex == e.Index && !lstPlaylist.ContainsFocus && !btnUp.ContainsFocus && !btnDown.ContainsFocus)
				{
					e.Graphics.FillRectangle(SystemBrushes.Control,e.Bounds);
				}
				else if (lstPlaylist.SelectedIndex == e.Index)
				{
					e.Graphics.FillRectangle(SystemBrushes.Highlight,e.Bounds);
				}
				else
				{
					e.Graphics.FillRectangle(SystemBrushes.Window,e.Bounds);
				}
				PlaylistItem item = (PlaylistItem)lstPlaylist.Items[e.Index];
				string itemString = item.DisplayItem;
				//Draw selected items in their respective color based on whether focused or not
				if (lstPlaylist.SelectedIndex == e.Index && (lstPlaylist.ContainsFocus || btnUp.ContainsFocus || btnDown.ContainsFocus))
				{
					e.Graphics.DrawString(itemString,playlistFont,
						SystemBrushes.HighlightText,e.Bounds);
				}
				else
				{
					e.Graphics.DrawString(itemString,playlistFont,
						SystemBrushes.WindowText,e.Bounds);
				}
			}
		}

		/// <summary>
		/// Arrow keys move the selection, and a repaint is needed because lstPlaylist_DrawItem
		/// picks row colours from selection and focus.
		/// </summary>
		private void lstPlaylist_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			string key = e.KeyData.ToString();
			if (lstPlaylist.SelectedItems.Count > 0)
			{
				if (key == "Up" || key == "Down")
				{
					lstPlaylist.Refresh();			
				}
			}
		}

		private void lstPlaylist_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			lstPlaylist.Refresh();
		}

		/// <summary>
		/// Makes the playlist the active area: dims the grid, repaints the list and switches the
		/// toolbar to playlist mode. On a right-click with an item selected, path is set to that
		/// item's file so the context menu's Play File opens it.
		/// </summary>
		private void lstPlaylist_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			dataGrid1.CaptionBackColor = SystemColors.InactiveBorder;
			if (dataGrid1.DataSource != null && dataGrid1.VisibleRowCount > 0)
			{
				dataGrid1.UnSelect(dataGrid1.CurrentRowIndex);
			}
			if (lstPlaylist.Items.Count > 0)
			{
				lstPlaylist.Refresh();
			}
			setPlaylistButtons();
			contextListMenu.MenuItems.Clear();
			if (e.Button == MouseButtons.Right && lstPlaylist.Items.Count > 0 && lstPlaylist.SelectedItems.Count > 0)
			{
				if (!lstPlaylist.Focused)
				{
					lstPlaylist.Focus();	
				}
				PlaylistItem item = (PlaylistItem)lstPlaylist.SelectedItem;
				path = item.pathItem;
				displListContextMenu();
			}
		}

	}
}
