/*
 * Lists the genre names from Genre.getGenreArrayList, preselects the genre passed to the
 * constructor, and on closing puts the chosen genre in the form's Text property so it can be read
 * once the dialog is done. The list is rebuilt on each activation, and the Close button only
 * triggers the closing handler that writes the result.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace MP3FileDB
{
	/// <summary>
	/// Summary description for GenreSelectForm.
	/// </summary>
	public class GenreSelectForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lstGenre;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Label lblGenreSelect;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The genre to preselect and the fallback result when nothing is selected; it is null when
		/// the parameterless constructor is used.
		/// </summary>
		private string currGenre;

		public GenreSelectForm()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
		}
		public GenreSelectForm( string currGenre)
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			this.currGenre = currGenre;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GenreSelectForm));
			this.lstGenre = new System.Windows.Forms.ListBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.lblGenreSelect = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lstGenre
			// 
			this.lstGenre.Location = new System.Drawing.Point(8, 8);
			this.lstGenre.Name = "lstGenre";
			this.lstGenre.Size = new System.Drawing.Size(288, 251);
			this.lstGenre.TabIndex = 0;
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(224, 272);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// lblGenreSelect
			// 
			this.lblGenreSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblGenreSelect.Location = new System.Drawing.Point(8, 272);
			this.lblGenreSelect.Name = "lblGenreSelect";
			this.lblGenreSelect.Size = new System.Drawing.Size(192, 23);
			this.lblGenreSelect.TabIndex = 2;
			this.lblGenreSelect.Text = "Select Genre, Then Close";
			// 
			// GenreSelectForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.CausesValidation = false;
			this.ClientSize = new System.Drawing.Size(304, 310);
			this.Controls.Add(this.lblGenreSelect);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.lstGenre);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "GenreSelectForm";
			this.Text = "Select Genre";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.GenreSelectForm_Closing);
			this.Activated += new System.EventHandler(this.GenreSelectForm_Activated);
			this.ResumeLayout(false);

		}
		#endregion

		private void GenreSelectForm_Activated(object sender, System.EventArgs e)
		{
			Genre genre = new Genre();
			ArrayList genreList = genre.getGenreArrayList();
			lstGenre.BeginUpdate();
			// Binding replaces the list contents on every activation, so the selection is cleared
			// and set again from currGenre rather than kept from before.
			lstGenre.DataSource = genreList;
			lstGenre.ClearSelected();
			// An empty currGenre selects the first genre, while a value that matches no item
			// leaves nothing selected.
			if( currGenre != "" )
			{
				for( int i = 0; i < lstGenre.Items.Count; i++ )
				{
					if( lstGenre.Items[i].ToString() == currGenre )
					{
						lstGenre.SelectedIndex = i;
						break;
					}
				}
			}
			else
			{
				lstGenre.SelectedIndex = 0;
			}
			lstGenre.EndUpdate();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void GenreSelectForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Return the chose genre back to the calling Windows form
			if( lstGenre.SelectedItems.Count > 0 )
			{
				this.Text = lstGenre.SelectedItem.ToString();
			}
			else
			{
				// Both branches give currGenre as the result, so an empty current genre yields an
				// empty Text.
				if( currGenre == "" )
				{
					this.Text = "";
				}
				else
				{
					this.Text = currGenre;
				}					
			}
		}
	}
}
