using System;
using System.Drawing;
using System.Windows.Forms;

namespace SQLAndCSharp.Source.GUI.Forms
{
	/// <summary>
	/// The main window. MainClass adds the menu, the toolbar, the docked explorer and the viewers.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Hidden; holds the strip of toolbar and menu icons that ImageManager cuts up.
		/// </summary>
		public System.Windows.Forms.PictureBox pictureBoxIcons;
		/// <summary>
		/// The explorer's tree and column list images, by the indexes FillUpDatabaseExplorer uses.
		/// </summary>
		public System.Windows.Forms.ImageList MainImageList;
		private System.ComponentModel.IContainer components;

		public frmMain()
		{
			InitializeComponent();
			// The art is missing: blank placeholders stand for the twelve explorer images.
			for (int i = 0; i < 12; i++)
				this.MainImageList.Images.Add(new Bitmap(16, 16));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pictureBoxIcons = new System.Windows.Forms.PictureBox();
			this.MainImageList = new System.Windows.Forms.ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcons)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBoxIcons
			// 
			this.pictureBoxIcons.Image = new System.Drawing.Bitmap(192, 16);
			this.pictureBoxIcons.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxIcons.Name = "pictureBoxIcons";
			this.pictureBoxIcons.Size = new System.Drawing.Size(192, 16);
			this.pictureBoxIcons.TabIndex = 0;
			this.pictureBoxIcons.TabStop = false;
			this.pictureBoxIcons.Visible = false;
			// 
			// MainImageList
			// 
			this.MainImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.MainImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.MainImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1000, 700);
			this.Controls.Add(this.pictureBoxIcons);
			this.Name = "frmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SQL And C#";
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcons)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
