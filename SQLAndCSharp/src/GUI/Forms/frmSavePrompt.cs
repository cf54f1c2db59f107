/*
 * The buttons have no handlers. Their DialogResult values close the dialog and become what
 * ShowDialog returns. Enter acts as the file button and Esc as cancel. Nothing here sets
 * lblDatabase, so the caller fills it before showing the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SQLAndCSharp.Source.GUI.Forms
{
	/// <summary>
	/// Asks where a procedure goes: to a file (OK), to the server's database (Yes), or nowhere
	/// (Cancel).
	/// </summary>
	public class frmSavePrompt : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblPrompt;
		public System.Windows.Forms.Label lblDatabase;
		private System.Windows.Forms.Button btnFile;
		private System.Windows.Forms.Button btnServer;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public frmSavePrompt()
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
			this.lblPrompt = new System.Windows.Forms.Label();
			this.lblDatabase = new System.Windows.Forms.Label();
			this.btnFile = new System.Windows.Forms.Button();
			this.btnServer = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblPrompt
			// 
			this.lblPrompt.Location = new System.Drawing.Point(16, 16);
			this.lblPrompt.Name = "lblPrompt";
			this.lblPrompt.Size = new System.Drawing.Size(344, 16);
			this.lblPrompt.TabIndex = 0;
			this.lblPrompt.Text = "Save the procedure to a file, or to the database:";
			// 
			// lblDatabase
			// 
			this.lblDatabase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDatabase.Location = new System.Drawing.Point(16, 40);
			this.lblDatabase.Name = "lblDatabase";
			this.lblDatabase.Size = new System.Drawing.Size(344, 16);
			this.lblDatabase.TabIndex = 1;
			// 
			// btnFile
			// 
			this.btnFile.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnFile.Location = new System.Drawing.Point(16, 72);
			this.btnFile.Name = "btnFile";
			this.btnFile.Size = new System.Drawing.Size(104, 24);
			this.btnFile.TabIndex = 2;
			this.btnFile.Text = "To &File";
			// 
			// btnServer
			// 
			this.btnServer.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.btnServer.Location = new System.Drawing.Point(136, 72);
			this.btnServer.Name = "btnServer";
			this.btnServer.Size = new System.Drawing.Size(104, 24);
			this.btnServer.TabIndex = 3;
			this.btnServer.Text = "To &Server";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(256, 72);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(104, 24);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "&Cancel";
			// 
			// frmSavePrompt
			// 
			this.AcceptButton = this.btnFile;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(376, 112);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnServer);
			this.Controls.Add(this.btnFile);
			this.Controls.Add(this.lblDatabase);
			this.Controls.Add(this.lblPrompt);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSavePrompt";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Save Procedure";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
