/*
 * Shows fixed read-only about text and opens any link clicked in it through Process.Start. The
 * static helpAboutLoaded flag is true from construction until the form starts closing, so it
 * reports whether an instance is open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MP3FileDB
{
	/// <summary>
	/// Summary description for HelpAboutForm.
	/// </summary>
	public class HelpAboutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox txtHelpAbout;
		private System.ComponentModel.Container components = null;
		public static bool helpAboutLoaded = false;

		public HelpAboutForm()
		{
			helpAboutLoaded = true;
			// Required for Windows Form Designer support
			InitializeComponent();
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HelpAboutForm));
            this.txtHelpAbout = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // txtHelpAbout
            // 
            this.txtHelpAbout.Location = new System.Drawing.Point(8, 8);
            this.txtHelpAbout.Name = "txtHelpAbout";
            this.txtHelpAbout.ReadOnly = true;
            this.txtHelpAbout.Size = new System.Drawing.Size(480, 256);
            this.txtHelpAbout.TabIndex = 0;
            this.txtHelpAbout.Text = "Copyright © 2003 RaldeZa.  All rights reserved. Version 1.1.\n\nVisit the RaldeZa Web site at http://www.raldeza.example/.\n\nThis program is freeware. (Still, donations are appreciated and PayPal is available for convenience.) It is written in C#, uses an XML file for its database, and runs on the Windows .Net platform. It can handle uncompressed version 1.x and 2.x file description formats and m3u and pls playlist formats.\n\nPlease let me know what you think. Use the Contact Information page at the RaldeZa Web site \nor write to: \n\nRaldeZa\n100 Sample Street\nSpringfield, ST 00000\nUSA\nmailto:contact@raldeza.example\n\nLiability: This program contains no known harmful defects. However, the user accepts responsibility for its use.";
            this.txtHelpAbout.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.txtHelpAbout_LinkClicked);
            // 
            // HelpAboutForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(496, 270);
            this.Controls.Add(this.txtHelpAbout);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "HelpAboutForm";
            this.Text = "Help - About MP3 File Description Database";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.HelpAboutForm_Closing);
            this.ResumeLayout(false);
		}
		#endregion

		private void txtHelpAbout_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
		{
			// LinkText is handed to the shell as given, so the default handler for its scheme
			// opens it.
			System.Diagnostics.Process.Start( e.LinkText );		
		}

		private void HelpAboutForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			helpAboutLoaded = false;
		}
	}
}
