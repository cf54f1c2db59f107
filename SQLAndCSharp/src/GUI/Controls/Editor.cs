/*
 * Provides a user control that places a text editing area from ICSharpCode.TextEditor below a top
 * panel holding the lblType label; both are public fields. The key and load handlers attached to
 * the editing area have empty bodies.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ICSharpCode.TextEditor;
using System.Drawing.Printing;
using System.Data.SqlClient;

namespace SQLAndCSharp.Source.GUI.Controls
{
    public class Editor : System.Windows.Forms.UserControl
	{
        public ICSharpCode.TextEditor.TextAreaControl txtEditingArea;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.Label lblType;
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Editor()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // This is attached after InitializeComponent because txtEditingArea exists only once
            // that method has run. Key events from its painter go to an empty handler.
            txtEditingArea.TextAreaPainter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextAreaPainter_KeyDown);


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
            this.txtEditingArea = new ICSharpCode.TextEditor.TextAreaControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblType = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtEditingArea
            // 
            this.txtEditingArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtEditingArea.EnableFolding = false;
            this.txtEditingArea.Location = new System.Drawing.Point(0, 24);
            this.txtEditingArea.Name = "txtEditingArea";
            this.txtEditingArea.ScrollMarginHeight = 0;
            this.txtEditingArea.ShowInvalidLines = false;
            this.txtEditingArea.Size = new System.Drawing.Size(464, 248);
            this.txtEditingArea.TabIndex = 0;
            this.txtEditingArea.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEditingArea_KeyPress);
            this.txtEditingArea.Load += new System.EventHandler(this.txtEditingArea_Load);
            this.txtEditingArea.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtEditingArea_KeyDown);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.Controls.Add(this.lblType);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(464, 24);
            this.panel1.TabIndex = 1;
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.lblType.Font = new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblType.ForeColor = System.Drawing.SystemColors.InactiveCaption;
            this.lblType.Location = new System.Drawing.Point(176, 0);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(0, 26);
            this.lblType.TabIndex = 0;
            // 
            // Editor
            // 
            this.Controls.Add(this.txtEditingArea);
            this.Controls.Add(this.panel1);
            this.Name = "Editor";
            this.Size = new System.Drawing.Size(464, 272);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        private void txtEditingArea_Load(object sender, System.EventArgs e)
        {
        }

        private void txtEditingArea_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
        
        }

        private void TextAreaPainter_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }

        private void txtEditingArea_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }


    }
}
