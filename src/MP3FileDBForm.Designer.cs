namespace MP3FileDB
{
	public partial class MP3FileDBForm
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuFile = new System.Windows.Forms.MenuItem();
			this.menuFilePrintPrev = new System.Windows.Forms.MenuItem();
			this.menuFilePrint = new System.Windows.Forms.MenuItem();
			this.menuFilePrintline = new System.Windows.Forms.MenuItem();
			this.menuFileExit = new System.Windows.Forms.MenuItem();
			this.menuPlaylist = new System.Windows.Forms.MenuItem();
			this.menuPlaylistCreate = new System.Windows.Forms.MenuItem();
			this.menuPlaylistOpen = new System.Windows.Forms.MenuItem();
			this.menuPlaylistPlay = new System.Windows.Forms.MenuItem();
			this.menuPlaylistSave = new System.Windows.Forms.MenuItem();
			this.menuPlaylistClear = new System.Windows.Forms.MenuItem();
			this.menuPlaylistLock = new System.Windows.Forms.MenuItem();
			this.menuPlaylistUnlock = new System.Windows.Forms.MenuItem();
			this.menuPlaylistQuitline = new System.Windows.Forms.MenuItem();
			this.menuPlaylistQuit = new System.Windows.Forms.MenuItem();
			this.menuHelp = new System.Windows.Forms.MenuItem();
			this.menuHelpPgm = new System.Windows.Forms.MenuItem();
			this.menuHelpAbout = new System.Windows.Forms.MenuItem();
			this.toolBar1 = new MP3FileDB.FocuslessToolBar();
			this.tlView = new System.Windows.Forms.ToolBarButton();
			this.tlCreate = new System.Windows.Forms.ToolBarButton();
			this.tlPlay = new System.Windows.Forms.ToolBarButton();
			this.tlPlaylist = new System.Windows.Forms.ToolBarButton();
			this.tlSave = new System.Windows.Forms.ToolBarButton();
			this.tlAppend = new System.Windows.Forms.ToolBarButton();
			this.tlDelete = new System.Windows.Forms.ToolBarButton();
			this.tlRefresh = new System.Windows.Forms.ToolBarButton();
			this.tlPrint = new System.Windows.Forms.ToolBarButton();
			this.tlHelp = new System.Windows.Forms.ToolBarButton();
			this.labelBrowser = new System.Windows.Forms.Label();
			this.folderTree = new System.Windows.Forms.TreeView();
			this.contextBrowserMenu = new System.Windows.Forms.ContextMenu();
			this.groupBoxFilter = new System.Windows.Forms.GroupBox();
			this.rbViewMP3DB = new System.Windows.Forms.RadioButton();
			this.rbViewMP3 = new System.Windows.Forms.RadioButton();
			this.rbViewDB = new System.Windows.Forms.RadioButton();
			this.labelGrid = new System.Windows.Forms.Label();
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.contextGridMenu = new System.Windows.Forms.ContextMenu();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxFile = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxTitle = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxArtist = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxAlbum = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxYear = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxGenre = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxTrack = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxComment = new System.Windows.Forms.DataGridTextBoxColumn();
			this.btnSaveDesc = new System.Windows.Forms.Button();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.lblPlaylist = new System.Windows.Forms.Label();
			this.lblPlaylistName = new System.Windows.Forms.Label();
			this.lstPlaylist = new System.Windows.Forms.ListBox();
			this.contextListMenu = new System.Windows.Forms.ContextMenu();
			this.chkLockPlaylist = new System.Windows.Forms.CheckBox();
			this.btnUp = new System.Windows.Forms.Button();
			this.btnDown = new System.Windows.Forms.Button();
			this.btnQuitPlaylist = new System.Windows.Forms.Button();
			this.lblMessage = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.groupBoxFilter.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuFile,
																					  this.menuPlaylist,
																					  this.menuHelp});
			// 
			// menuFile
			// 
			this.menuFile.Index = 0;
			this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuFilePrintPrev,
																					 this.menuFilePrint,
																					 this.menuFilePrintline,
																					 this.menuFileExit});
			this.menuFile.Text = "&File";
			// 
			// menuFilePrintPrev
			// 
			this.menuFilePrintPrev.Index = 0;
			this.menuFilePrintPrev.Text = "Print Pre&view";
			this.menuFilePrintPrev.Click += new System.EventHandler(this.menuFilePrintPrev_Click);
			// 
			// menuFilePrint
			// 
			this.menuFilePrint.Index = 1;
			this.menuFilePrint.Text = "&Print...";
			this.menuFilePrint.Click += new System.EventHandler(this.menuFilePrint_Click);
			// 
			// menuFilePrintline
			// 
			this.menuFilePrintline.Index = 2;
			this.menuFilePrintline.Text = "-";
			// 
			// menuFileExit
			// 
			this.menuFileExit.Index = 3;
			this.menuFileExit.Text = "E&xit";
			this.menuFileExit.Click += new System.EventHandler(this.menuFileExit_Click);
			// 
			// menuPlaylist
			// 
			this.menuPlaylist.Index = 1;
			this.menuPlaylist.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuPlaylistCreate,
																						 this.menuPlaylistOpen,
																						 this.menuPlaylistPlay,
																						 this.menuPlaylistSave,
																						 this.menuPlaylistClear,
																						 this.menuPlaylistLock,
																						 this.menuPlaylistUnlock,
																						 this.menuPlaylistQuitline,
																						 this.menuPlaylistQuit});
			this.menuPlaylist.Text = "&Playlist";
			// 
			// menuPlaylistCreate
			// 
			this.menuPlaylistCreate.Index = 0;
			this.menuPlaylistCreate.Text = "&Create";
			this.menuPlaylistCreate.Click += new System.EventHandler(this.menuPlaylistCreate_Click);
			// 
			// menuPlaylistOpen
			// 
			this.menuPlaylistOpen.Index = 1;
			this.menuPlaylistOpen.Text = "&Open...";
			this.menuPlaylistOpen.Click += new System.EventHandler(this.menuPlaylistOpen_Click);
			// 
			// menuPlaylistPlay
			// 
			this.menuPlaylistPlay.Enabled = false;
			this.menuPlaylistPlay.Index = 2;
			this.menuPlaylistPlay.Text = "&Play";
			this.menuPlaylistPlay.Click += new System.EventHandler(this.menuPlaylistPlay_Click);
			// 
			// menuPlaylistSave
			// 
			this.menuPlaylistSave.Enabled = false;
			this.menuPlaylistSave.Index = 3;
			this.menuPlaylistSave.Text = "&Save...";
			this.menuPlaylistSave.Click += new System.EventHandler(this.menuPlaylistSave_Click);
			// 
			// menuPlaylistClear
			// 
			this.menuPlaylistClear.Enabled = false;
			this.menuPlaylistClear.Index = 4;
			this.menuPlaylistClear.Text = "C&lear";
			this.menuPlaylistClear.Click += new System.EventHandler(this.menuPlaylistClear_Click);
			// 
			// menuPlaylistLock
			// 
			this.menuPlaylistLock.Enabled = false;
			this.menuPlaylistLock.Index = 5;
			this.menuPlaylistLock.Text = "Loc&k";
			this.menuPlaylistLock.Click += new System.EventHandler(this.menuPlaylistLock_Click);
			// 
			// menuPlaylistUnlock
			// 
			this.menuPlaylistUnlock.Enabled = false;
			this.menuPlaylistUnlock.Index = 6;
			this.menuPlaylistUnlock.Text = "&Unlock";
			this.menuPlaylistUnlock.Click += new System.EventHandler(this.menuPlaylistUnlock_Click);
			// 
			// menuPlaylistQuitline
			// 
			this.menuPlaylistQuitline.Index = 7;
			this.menuPlaylistQuitline.Text = "-";
			// 
			// menuPlaylistQuit
			// 
			this.menuPlaylistQuit.Enabled = false;
			this.menuPlaylistQuit.Index = 8;
			this.menuPlaylistQuit.Text = "&Quit";
			this.menuPlaylistQuit.Click += new System.EventHandler(this.menuPlaylistClose_Click);
			// 
			// menuHelp
			// 
			this.menuHelp.Index = 2;
			this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuHelpPgm,
																					 this.menuHelpAbout});
			this.menuHelp.Text = "&Help";
			// 
			// menuHelpPgm
			// 
			this.menuHelpPgm.Index = 0;
			this.menuHelpPgm.Text = "&Program";
			this.menuHelpPgm.Click += new System.EventHandler(this.menuHelpPgm_Click);
			// 
			// menuHelpAbout
			// 
			this.menuHelpAbout.Index = 1;
			this.menuHelpAbout.Text = "&About";
			this.menuHelpAbout.Click += new System.EventHandler(this.menuHelpAbout_Click);
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.tlView,
																						this.tlCreate,
																						this.tlPlay,
																						this.tlPlaylist,
																						this.tlSave,
																						this.tlAppend,
																						this.tlDelete,
																						this.tlRefresh,
																						this.tlPrint,
																						this.tlHelp});
			this.toolBar1.Divider = false;
			this.toolBar1.Dock = System.Windows.Forms.DockStyle.None;
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(700, 40);
			this.toolBar1.TabIndex = 0;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// tlView
			// 
			this.tlView.Text = "View";
			this.tlView.ToolTipText = "View the MP3 file description database";
			// 
			// tlCreate
			// 
			this.tlCreate.Text = "Create";
			this.tlCreate.ToolTipText = "Create the MP3 file description database";
			// 
			// tlPlay
			// 
			this.tlPlay.Text = "Play";
			this.tlPlay.ToolTipText = "Play the MP3 file or playlist";
			// 
			// tlPlaylist
			// 
			this.tlPlaylist.Text = "Playlist";
			this.tlPlaylist.ToolTipText = "Create a playlist";
			// 
			// tlSave
			// 
			this.tlSave.Text = "Save";
			this.tlSave.ToolTipText = "Save the playlist";
			// 
			// tlAppend
			// 
			this.tlAppend.Text = "Append";
			this.tlAppend.ToolTipText = "Append the file description to the database";
			// 
			// tlDelete
			// 
			this.tlDelete.Text = "Delete";
			this.tlDelete.ToolTipText = "Delete";
			// 
			// tlRefresh
			// 
			this.tlRefresh.Text = "Refresh";
			this.tlRefresh.ToolTipText = "Refresh the selected folder";
			// 
			// tlPrint
			// 
			this.tlPrint.Text = "Print";
			this.tlPrint.ToolTipText = "Print preview of the file descriptions";
			// 
			// tlHelp
			// 
			this.tlHelp.Text = "Help";
			this.tlHelp.ToolTipText = "Program help";
			// 
			// labelBrowser
			// 
			this.labelBrowser.Location = new System.Drawing.Point(8, 48);
			this.labelBrowser.Name = "labelBrowser";
			this.labelBrowser.Size = new System.Drawing.Size(256, 16);
			this.labelBrowser.TabIndex = 1;
			this.labelBrowser.Text = "Drives, Folders and Files";
			// 
			// folderTree
			// 
			this.folderTree.ContextMenu = this.contextBrowserMenu;
			this.folderTree.HideSelection = false;
			this.folderTree.Location = new System.Drawing.Point(8, 68);
			this.folderTree.Name = "folderTree";
			this.folderTree.Size = new System.Drawing.Size(256, 464);
			this.folderTree.TabIndex = 2;
			this.folderTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.folderTree_MouseDown);
			this.folderTree.Click += new System.EventHandler(this.folderTree_Click);
			// 
			// groupBoxFilter
			// 
			this.groupBoxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBoxFilter.Controls.Add(this.rbViewMP3DB);
			this.groupBoxFilter.Controls.Add(this.rbViewMP3);
			this.groupBoxFilter.Controls.Add(this.rbViewDB);
			this.groupBoxFilter.Location = new System.Drawing.Point(8, 540);
			this.groupBoxFilter.Name = "groupBoxFilter";
			this.groupBoxFilter.Size = new System.Drawing.Size(256, 88);
			this.groupBoxFilter.TabIndex = 3;
			this.groupBoxFilter.TabStop = false;
			this.groupBoxFilter.Text = "Show";
			this.groupBoxFilter.Enter += new System.EventHandler(this.groupBoxFilter_Enter);
			// 
			// rbViewMP3DB
			// 
			this.rbViewMP3DB.Checked = true;
			this.rbViewMP3DB.Location = new System.Drawing.Point(12, 18);
			this.rbViewMP3DB.Name = "rbViewMP3DB";
			this.rbViewMP3DB.Size = new System.Drawing.Size(232, 20);
			this.rbViewMP3DB.TabIndex = 0;
			this.rbViewMP3DB.TabStop = true;
			this.rbViewMP3DB.Text = "MP3 && DB";
			this.rbViewMP3DB.Click += new System.EventHandler(this.rbViewMP3DB_Click);
			// 
			// rbViewMP3
			// 
			this.rbViewMP3.Location = new System.Drawing.Point(12, 40);
			this.rbViewMP3.Name = "rbViewMP3";
			this.rbViewMP3.Size = new System.Drawing.Size(232, 20);
			this.rbViewMP3.TabIndex = 1;
			this.rbViewMP3.Text = "MP3 only";
			this.rbViewMP3.Click += new System.EventHandler(this.rbViewMP3_Click);
			// 
			// rbViewDB
			// 
			this.rbViewDB.Location = new System.Drawing.Point(12, 62);
			this.rbViewDB.Name = "rbViewDB";
			this.rbViewDB.Size = new System.Drawing.Size(232, 20);
			this.rbViewDB.TabIndex = 2;
			this.rbViewDB.Text = "DB only";
			this.rbViewDB.Click += new System.EventHandler(this.rbViewDB_Click);
			// 
			// labelGrid
			// 
			this.labelGrid.Location = new System.Drawing.Point(276, 48);
			this.labelGrid.Name = "labelGrid";
			this.labelGrid.Size = new System.Drawing.Size(400, 16);
			this.labelGrid.TabIndex = 4;
			this.labelGrid.Text = "MP3 File Descriptions";
			// 
			// dataGrid1
			// 
			this.dataGrid1.CaptionVisible = false;
			this.dataGrid1.ContextMenu = this.contextGridMenu;
			this.dataGrid1.DataMember = "";
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new System.Drawing.Point(276, 68);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.Size = new System.Drawing.Size(830, 296);
			this.dataGrid1.TabIndex = 5;
			this.dataGrid1.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																									this.dataGridTableStyle1});
			this.dataGrid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGrid1_MouseDown);
			this.dataGrid1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGrid1_MouseUp);
			this.dataGrid1.CurrentCellChanged += new System.EventHandler(this.dataGrid1_CurrentCellChanged);
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.DataGrid = this.dataGrid1;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																												  this.dataGridTextBoxFile,
																												  this.dataGridTextBoxTitle,
																												  this.dataGridTextBoxArtist,
																												  this.dataGridTextBoxAlbum,
																												  this.dataGridTextBoxYear,
																												  this.dataGridTextBoxGenre,
																												  this.dataGridTextBoxTrack,
																												  this.dataGridTextBoxComment});
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle1.MappingName = "MP3FileDesc";
			// 
			// dataGridTextBoxFile
			// 
			this.dataGridTextBoxFile.Format = "";
			this.dataGridTextBoxFile.HeaderText = "File";
			this.dataGridTextBoxFile.MappingName = "File";
			// 
			// dataGridTextBoxTitle
			// 
			this.dataGridTextBoxTitle.Format = "";
			this.dataGridTextBoxTitle.HeaderText = "Title";
			this.dataGridTextBoxTitle.MappingName = "Title";
			// 
			// dataGridTextBoxArtist
			// 
			this.dataGridTextBoxArtist.Format = "";
			this.dataGridTextBoxArtist.HeaderText = "Artist";
			this.dataGridTextBoxArtist.MappingName = "Artist";
			// 
			// dataGridTextBoxAlbum
			// 
			this.dataGridTextBoxAlbum.Format = "";
			this.dataGridTextBoxAlbum.HeaderText = "Album";
			this.dataGridTextBoxAlbum.MappingName = "Album";
			// 
			// dataGridTextBoxYear
			// 
			this.dataGridTextBoxYear.Format = "";
			this.dataGridTextBoxYear.HeaderText = "Year";
			this.dataGridTextBoxYear.MappingName = "Year";
			// 
			// dataGridTextBoxGenre
			// 
			this.dataGridTextBoxGenre.Format = "";
			this.dataGridTextBoxGenre.HeaderText = "Genre";
			this.dataGridTextBoxGenre.MappingName = "Genre";
			// 
			// dataGridTextBoxTrack
			// 
			this.dataGridTextBoxTrack.Format = "";
			this.dataGridTextBoxTrack.HeaderText = "Track";
			this.dataGridTextBoxTrack.MappingName = "Track";
			// 
			// dataGridTextBoxComment
			// 
			this.dataGridTextBoxComment.Format = "";
			this.dataGridTextBoxComment.HeaderText = "Comment";
			this.dataGridTextBoxComment.MappingName = "Comment";
			// 
			// btnSaveDesc
			// 
			this.btnSaveDesc.Location = new System.Drawing.Point(276, 370);
			this.btnSaveDesc.Name = "btnSaveDesc";
			this.btnSaveDesc.Size = new System.Drawing.Size(120, 24);
			this.btnSaveDesc.TabIndex = 6;
			this.btnSaveDesc.Text = "Save";
			this.btnSaveDesc.Visible = false;
			this.btnSaveDesc.Click += new System.EventHandler(this.btnSaveDesc_Click);
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(406, 372);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(300, 20);
			this.progressBar1.TabIndex = 7;
			this.progressBar1.Visible = false;
			// 
			// lblPlaylist
			// 
			this.lblPlaylist.Location = new System.Drawing.Point(276, 404);
			this.lblPlaylist.Name = "lblPlaylist";
			this.lblPlaylist.Size = new System.Drawing.Size(56, 16);
			this.lblPlaylist.TabIndex = 8;
			this.lblPlaylist.Text = "Playlist:";
			this.lblPlaylist.Visible = false;
			// 
			// lblPlaylistName
			// 
			this.lblPlaylistName.Location = new System.Drawing.Point(336, 404);
			this.lblPlaylistName.Name = "lblPlaylistName";
			this.lblPlaylistName.Size = new System.Drawing.Size(400, 16);
			this.lblPlaylistName.TabIndex = 9;
			this.lblPlaylistName.Visible = false;
			// 
			// lstPlaylist
			// 
			this.lstPlaylist.ContextMenu = this.contextListMenu;
			this.lstPlaylist.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lstPlaylist.Location = new System.Drawing.Point(276, 424);
			this.lstPlaylist.Name = "lstPlaylist";
			this.lstPlaylist.Size = new System.Drawing.Size(690, 199);
			this.lstPlaylist.TabIndex = 10;
			this.lstPlaylist.Visible = false;
			this.lstPlaylist.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lstPlaylist_DrawItem);
			this.lstPlaylist.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstPlaylist_KeyUp);
			this.lstPlaylist.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lstPlaylist_MouseUp);
			this.lstPlaylist.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstPlaylist_MouseDown);
			// 
			// chkLockPlaylist
			// 
			this.chkLockPlaylist.Location = new System.Drawing.Point(976, 424);
			this.chkLockPlaylist.Name = "chkLockPlaylist";
			this.chkLockPlaylist.Size = new System.Drawing.Size(128, 24);
			this.chkLockPlaylist.TabIndex = 11;
			this.chkLockPlaylist.Text = "Lock Playlist";
			this.chkLockPlaylist.Visible = false;
			this.chkLockPlaylist.Click += new System.EventHandler(this.chkLockPlaylist_Click);
			// 
			// btnUp
			// 
			this.btnUp.Location = new System.Drawing.Point(976, 456);
			this.btnUp.Name = "btnUp";
			this.btnUp.Size = new System.Drawing.Size(120, 24);
			this.btnUp.TabIndex = 12;
			this.btnUp.Text = "Up";
			this.btnUp.Visible = false;
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// btnDown
			// 
			this.btnDown.Location = new System.Drawing.Point(976, 488);
			this.btnDown.Name = "btnDown";
			this.btnDown.Size = new System.Drawing.Size(120, 24);
			this.btnDown.TabIndex = 13;
			this.btnDown.Text = "Down";
			this.btnDown.Visible = false;
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// btnQuitPlaylist
			// 
			this.btnQuitPlaylist.Location = new System.Drawing.Point(976, 599);
			this.btnQuitPlaylist.Name = "btnQuitPlaylist";
			this.btnQuitPlaylist.Size = new System.Drawing.Size(120, 24);
			this.btnQuitPlaylist.TabIndex = 14;
			this.btnQuitPlaylist.Text = "Quit Playlist";
			this.btnQuitPlaylist.Visible = false;
			this.btnQuitPlaylist.Click += new System.EventHandler(this.btnQuitPlaylist_Click);
			// 
			// lblMessage
			// 
			this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblMessage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblMessage.Location = new System.Drawing.Point(8, 636);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(1098, 20);
			this.lblMessage.TabIndex = 15;
			// 
			// MP3FileDBForm
			// 
			this.ClientSize = new System.Drawing.Size(1114, 662);
			this.Controls.Add(this.toolBar1);
			this.Controls.Add(this.labelBrowser);
			this.Controls.Add(this.folderTree);
			this.Controls.Add(this.groupBoxFilter);
			this.Controls.Add(this.labelGrid);
			this.Controls.Add(this.dataGrid1);
			this.Controls.Add(this.btnSaveDesc);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.lblPlaylist);
			this.Controls.Add(this.lblPlaylistName);
			this.Controls.Add(this.lstPlaylist);
			this.Controls.Add(this.chkLockPlaylist);
			this.Controls.Add(this.btnUp);
			this.Controls.Add(this.btnDown);
			this.Controls.Add(this.btnQuitPlaylist);
			this.Controls.Add(this.lblMessage);
			this.Menu = this.mainMenu1;
			this.Name = "MP3FileDBForm";
			this.Text = "MP3 File Description Database";
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.groupBoxFilter.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}

	/// <summary>
	/// Windows' toolbar never takes the focus, and delete_OnClick routes the toolbar's Delete by
	/// the control that has it. Mono's ToolBar takes the focus when clicked, so this one is made
	/// not selectable.
	/// </summary>
	internal class FocuslessToolBar : System.Windows.Forms.ToolBar
	{
		public FocuslessToolBar()
		{
			SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
		}
	}
}
