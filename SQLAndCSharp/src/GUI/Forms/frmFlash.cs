/*
 * A borderless splash with the title and a loading line. Load starts a one-second timer, and its
 * first tick closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SQLAndCSharp.Source.GUI.Forms
{
	/// <summary>
	/// The splash screen; it closes by itself after a moment.
	/// </summary>
	public class frmFlash : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblLoading;
		private System.Windows.Forms.Timer tmrClose;
		private System.ComponentModel.IContainer components;

		public frmFlash()
		{
			InitializeComponent();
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
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblLoading = new System.Windows.Forms.Label();
			this.tmrClose = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTitle.ForeColor = System.Drawing.Color.White;
			this.lblTitle.Location = new System.Drawing.Point(16, 48);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(368, 40);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "SQL And C#";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblLoading
			// 
			this.lblLoading.ForeColor = System.Drawing.Color.White;
			this.lblLoading.Location = new System.Drawing.Point(16, 104);
			this.lblLoading.Name = "lblLoading";
			this.lblLoading.Size = new System.Drawing.Size(368, 16);
			this.lblLoading.TabIndex = 1;
			this.lblLoading.Text = "Loading...";
			this.lblLoading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tmrClose
			// 
			this.tmrClose.Interval = 1000;
			this.tmrClose.Tick += new System.EventHandler(this.tmrClose_Tick);
			// 
			// frmFlash
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.SteelBlue;
			this.ClientSize = new System.Drawing.Size(400, 180);
			this.Controls.Add(this.lblLoading);
			this.Controls.Add(this.lblTitle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "frmFlash";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SQL And C#";
			this.Load += new System.EventHandler(this.frmFlash_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void frmFlash_Load(object sender, System.EventArgs e)
		{
			this.tmrClose.Start();
		}

		private void tmrClose_Tick(object sender, System.EventArgs e)
		{
			// The timer is stopped before Close so it cannot tick again while the form is closing.
			this.tmrClose.Stop();
			this.Close();
		}
	}
}
