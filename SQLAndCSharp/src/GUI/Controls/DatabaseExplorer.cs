/*
 * Builds a database explorer panel: a Refresh link across the top, a "Show System Objects"
 * checkbox placed over that link's row, a tree view filling the middle, and a checkable two-column
 * list docked at the bottom. A splitter sits between the tree and the list. All of these are
 * created and docked in InitializeComponent, which the constructor calls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;

using System.Data.SqlClient;

namespace SQLAndCSharp.Source.GUI.Controls
{
	/// <summary>
	/// This class constructs a database explorer.
	/// </summary>	
	public class DatabaseExplorer : System.Windows.Forms.UserControl
	{
		#region Class Members

		private System.Windows.Forms.Splitter splitter1;
		/// <summary>
		/// The list shows Name and Information columns with checkboxes, and only one row can be
		/// selected at a time.
		/// </summary>
		public System.Windows.Forms.ListView clstAttributes;
		public System.Windows.Forms.TreeView tvDatabaseExplorer;
		public System.Windows.Forms.LinkLabel linkLabelRefresh;
		public System.Windows.Forms.CheckBox chkSystemObjects;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chInformation;
		private System.ComponentModel.Container components = null;

		#endregion 

		#region Constructor 

		//==============================================
		//		Constructor 
		//==============================================
		public DatabaseExplorer()
		{
			InitializeComponent();
		}

		#endregion 


		//==============================================
		//		Dispose lists and containers
		//==============================================
		protected override void Dispose( bool disposing )
		{
			// True when called through Dispose(), so the owned components can be released; on the
			// finalizer path only the base cleanup runs.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		//==============================================
		//		Init Component
		//==============================================
		private void InitializeComponent()
		{ 
			this.chkSystemObjects = new System.Windows.Forms.CheckBox();
			this.linkLabelRefresh = new System.Windows.Forms.LinkLabel();
			this.tvDatabaseExplorer = new System.Windows.Forms.TreeView();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.clstAttributes = new System.Windows.Forms.ListView();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chInformation = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// chkSystemObjects
			// 
			this.chkSystemObjects.Location = new System.Drawing.Point(72, 0);
			this.chkSystemObjects.Name = "chkSystemObjects";
			this.chkSystemObjects.Size = new System.Drawing.Size(136, 16);
			this.chkSystemObjects.TabIndex = 2;
			this.chkSystemObjects.Text = "Show System Objects";
			this.chkSystemObjects.UseVisualStyleBackColor = false;
			// 
			// linkLabelRefresh
			// 
			this.linkLabelRefresh.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.linkLabelRefresh.Dock = System.Windows.Forms.DockStyle.Top;
			this.linkLabelRefresh.Location = new System.Drawing.Point(0, 0);
			this.linkLabelRefresh.Name = "linkLabelRefresh";
			this.linkLabelRefresh.Size = new System.Drawing.Size(224, 16);
			this.linkLabelRefresh.TabIndex = 3;
			this.linkLabelRefresh.TabStop = true;
			this.linkLabelRefresh.Text = "Refresh";
			// 
			// tvDatabaseExplorer
			// 
			this.tvDatabaseExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvDatabaseExplorer.Location = new System.Drawing.Point(0, 16);
			this.tvDatabaseExplorer.Name = "tvDatabaseExplorer";
			this.tvDatabaseExplorer.Size = new System.Drawing.Size(224, 156);
			this.tvDatabaseExplorer.TabIndex = 0;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 172);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(224, 4);
			this.splitter1.TabIndex = 5;
			this.splitter1.TabStop = false;
			// 
			// clstAttributes
			// 
			this.clstAttributes.CheckBoxes = true;
			this.clstAttributes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.chName, this.chInformation});
			this.clstAttributes.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.clstAttributes.FullRowSelect = true;
			this.clstAttributes.GridLines = true;
			this.clstAttributes.Location = new System.Drawing.Point(0, 176);
			this.clstAttributes.MultiSelect = false;
			this.clstAttributes.Name = "clstAttributes";
			this.clstAttributes.Size = new System.Drawing.Size(224, 200);
			this.clstAttributes.TabIndex = 6;
			this.clstAttributes.UseCompatibleStateImageBehavior = false;
			this.clstAttributes.View = System.Windows.Forms.View.Details;
			// 
			// chName
			// 
			this.chName.Text = "Name";
			this.chName.Width = 135;
			// 
			// chInformation
			// 
			this.chInformation.Text = "Information";
			this.chInformation.Width = 200;
			// 
			// DatabaseExplorer
			// 
			this.Controls.Add(this.tvDatabaseExplorer);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.clstAttributes);
			this.Controls.Add(this.chkSystemObjects);
			this.Controls.Add(this.linkLabelRefresh);
			this.Name = "DatabaseExplorer";
			this.Size = new System.Drawing.Size(224, 376);
			this.Load += new System.EventHandler(this.DatabaseExplorer_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers

		//==============================================
		//		Form Loading Event
		//==============================================
		private void DatabaseExplorer_Load(object sender, EventArgs e)
		{
			
		}
		#endregion
	}
}
