/*
 * Lets the user pick, add, edit and remove saved SQL Server connection profiles, which are kept as
 * values under a per-user registry key, and connects the shared SMO Server to the chosen one. The
 * Load handler opens the key and turns each value into a UserProfile stored in its list item's
 * Tag. It also creates the frmBuildConnection dialog that Add and Edit reuse, so those buttons
 * depend on Load having run. Add and Edit write the profile back under its value name and flush
 * the key; Remove deletes the value. OK copies the selected profile into the public fields for the
 * caller and connects the server with it.
 */
namespace SQLAndCSharp.Source.GUI.Forms
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.Win32;
	using Microsoft.SqlServer.Management.Smo;
	using SQLAndCSharp.Source.App.Classes;


	public class frmConnectionProfiles : System.Windows.Forms.Form
	{
		/// <summary>
		/// Only the OK handler fills these, from the selected profile, for the caller to read after
		/// the dialog closes.
		/// </summary>
		public string serverName = "";
		public string userName = "";
		public string password = "";
		public string database = "";
		public bool trustedConnection = false;

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ListView listViewProfiles;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;

		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnEdit;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Shared with the caller and with frmBuildConnection; the OK handler disconnects it and
		/// connects it again.
		/// </summary>
		public Server server;

		private frmBuildConnection BC;

		private int Connections;
		/// <summary>
		/// Opened in Load and closed in Dispose; every handler that reads or writes profiles needs
		/// it set.
		/// </summary>
		private RegistryKey Profiles;
		private string[] valuenames;

		public frmConnectionProfiles(Server server)
		{
			InitializeComponent();
			listViewProfiles.View = System.Windows.Forms.View.Details;
			listViewProfiles.Columns.Add("Server", 100, HorizontalAlignment.Left);
			listViewProfiles.Columns.Add("Database", 150, HorizontalAlignment.Left);
			// A width of -2 makes WinForms auto-size the User column to fit its header.
			listViewProfiles.Columns.Add("User", -2, HorizontalAlignment.Left);
			this.server = server;
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				// Releases the registry key opened in Load.
				if (Profiles != null)
					Profiles.Close();
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listViewProfiles = new System.Windows.Forms.ListView();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// listViewProfiles
			// 
			this.listViewProfiles.FullRowSelect = true;
			this.listViewProfiles.HideSelection = false;
			this.listViewProfiles.Location = new System.Drawing.Point(9, 68);
			this.listViewProfiles.MultiSelect = false;
			this.listViewProfiles.Name = "listViewProfiles";
			this.listViewProfiles.Size = new System.Drawing.Size(427, 154);
			this.listViewProfiles.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.listViewProfiles.TabIndex = 0;
			this.listViewProfiles.SelectedIndexChanged += new System.EventHandler(this.listViewProfiles_SelectedIndexChanged);
			// 
			// btnAdd
			// 
			this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAdd.Location = new System.Drawing.Point(80, 232);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(56, 24);
			this.btnAdd.TabIndex = 1;
			this.btnAdd.Text = "&Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnRemove.Location = new System.Drawing.Point(144, 232);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(64, 24);
			this.btnRemove.TabIndex = 2;
			this.btnRemove.Text = "&Remove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnEdit.Location = new System.Drawing.Point(16, 232);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(56, 24);
			this.btnEdit.TabIndex = 3;
			this.btnEdit.Text = "&Edit";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(376, 232);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(56, 24);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(448, 56);
			this.panel1.TabIndex = 5;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(224, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(240, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Edit, add and remove database connections.";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(281, 5);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(152, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Connection Profiles";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOk.Location = new System.Drawing.Point(312, 232);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(56, 24);
			this.btnOk.TabIndex = 6;
			this.btnOk.Text = "&OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// frmConnectionProfiles
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(448, 269);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.listViewProfiles);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmConnectionProfiles";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Connection Profiles";
			this.Load += new System.EventHandler(this.frmConnectionProfiles_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Opens frmBuildConnection to add another connection profile
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The shared dialog is cleared first so that text from an earlier Add or Edit does
				// not carry into the new profile; reload is cleared too, because Edit sets it when
				// it loads a stored password.
				BC.txtSqlUserName.Text = "";
				BC.cboSqlDatabaseName.Text = "";
				BC.password = "";
				BC.username = "";
				BC.database = "";
				BC.txtSqlUserName.Focus();
				BC.reload = false;

				BC.ShowDialog(this);

				// BC.cancel is read after the modal dialog returns; when it is set, nothing is
				// saved.
				if (!BC.cancel)
				{
					string[] itmString = new string[4];
					// The new value name is one more than the last listed value name read as a
					// number: with names 0, 1 and 2 the profile is saved as 3, and with no values
					// it is saved as 0. If the last name is not numeric, Convert.ToInt32 throws
					// and the catch reports the error.
					valuenames = Profiles.GetValueNames();
					int count;
					if (valuenames.Length > 0)
					{
						count = Convert.ToInt32(valuenames[valuenames.Length - 1]);
						count++;
					}
					else
					{
						count = 0;
					}

					this.Connections++;

					// The value name also becomes the profile's keyName, which Edit and Remove use
					// to find the stored value.
					UserProfile pr = new UserProfile(BC.serverName, BC.username, BC.password, BC.database, count.ToString(), BC.chkTrusted.Checked);

					Profiles.SetValue(Convert.ToString(count++), pr);

					Profiles.Flush();

					itmString[0] = pr.serverName;

					itmString[1] = pr.database;

					// Trusted profiles show "Trusted" in place of a user name.
					itmString[2] = (BC.chkTrusted.Checked) ? "Trusted" : pr.userName;

					itmString[3] = pr.password;

					ListViewItem item = new ListViewItem(itmString);

					listViewProfiles.Items.Add(item);

					// OK, Edit and Remove all read back the profile stored in Tag.
					item.Tag = pr;

					btnEdit.Enabled = true;
					btnRemove.Enabled = true;
					btnOk.Enabled = true;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error: " + ex.Message);
			}
		} //End btnAdd_Click()


		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Only hides the form; the button's DialogResult ends a modal ShowDialog.
			this.Visible = false;
		} //End btnCancel_Click()


		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				// SelectedItems[0] throws when nothing is selected, and the catch reports it; the
				// selection handler disables this button in that case.
				serverName = ((UserProfile)listViewProfiles.SelectedItems[0].Tag).serverName;
				userName = ((UserProfile)listViewProfiles.SelectedItems[0].Tag).userName;
				password = ((UserProfile)listViewProfiles.SelectedItems[0].Tag).password;
				database = ((UserProfile)listViewProfiles.SelectedItems[0].Tag).database;
				trustedConnection = ((UserProfile)listViewProfiles.SelectedItems[0].Tag).trusted;

				// Follows the same steps as FillUpDatabaseExplorer.Connect: drop the old
				// connection, set the instance and login, then connect.
				server.ConnectionContext.Disconnect();

				server.ConnectionContext.ServerInstance = serverName;

				if (trustedConnection)

					server.ConnectionContext.LoginSecure = true;

				else
				{
					server.ConnectionContext.LoginSecure = false;

					server.ConnectionContext.Login = userName;

					server.ConnectionContext.Password = password;
				}

				server.ConnectionContext.Connect();

				this.Visible = false;

			}
			catch (Exception ex)
			{
				MessageBox.Show("Error: " + ex.Message);
			}
		}



		/// <summary>
		/// Edits the selected profile. Opens up frmBuildConnection
		/// </summary>
		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The dialog is preloaded from the selected profile in Tag and opened on tab 1.
				BC.serverName = ((UserProfile)listViewProfiles.SelectedItems[0].Tag).serverName;
				BC.txtSqlUserName.Text = ((UserProfile)listViewProfiles.SelectedItems[0].Tag).userName;

				// A non-empty stored password goes back into the password box with the
				// blank-password box unchecked; an empty one checks the blank-password box.
				if (((UserProfile)listViewProfiles.SelectedItems[0].Tag).password != "")
				{
					BC.reload = true;
					BC.chkSqlBlankPassword.Checked = false;
					BC.txtSqlPassword.Text = ((UserProfile)listViewProfiles.SelectedItems[0].Tag).password;
				}
				else
				{
					BC.chkSqlBlankPassword.Checked = true;
					BC.txtSqlPassword.Text = "";
				}
				BC.cboSqlDatabaseName.Text = ((UserProfile)listViewProfiles.SelectedItems[0].Tag).database;
				BC.tbcBuildConnection.SelectedIndex = 1;

				BC.ShowDialog();

				if (!BC.cancel)
				{
					string[] itmString = new string[4];

					// Reusing the old keyName makes SetValue overwrite the existing registry value
					// rather than add a new one.
					UserProfile pr = new UserProfile(BC.serverName, BC.username, BC.password, BC.database, ((UserProfile)listViewProfiles.SelectedItems[0].Tag).keyName, BC.chkTrusted.Checked);

					Profiles.SetValue(pr.keyName, pr);

					Profiles.Flush();

					itmString[0] = pr.serverName;
					itmString[1] = pr.database;
					itmString[2] = (BC.chkTrusted.Checked) ? "Trusted" : pr.userName;
					itmString[3] = pr.password;

					ListViewItem item = new ListViewItem(itmString);

					// The old item is removed and a new one added, because both its subitem text
					// and its Tag change.
					listViewProfiles.Items.RemoveAt(listViewProfiles.SelectedIndices[0]);

					listViewProfiles.Items.Add(item);
					item.Tag = pr;

					listViewProfiles.Items[0].Selected = true;

					btnEdit.Enabled = true;
					btnRemove.Enabled = true;
					btnOk.Enabled = true;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error: " + ex.Message);
			}
		} //End btnEdit_Click()




		/// <summary>
		/// Creates/loads a subkey or an existing one (key path: SOFTWARE\\VELLAVIO\\SQLANDCSHARP\\PROFILES)
		/// and loads all the connection profiles into the listview.
		/// </summary>
		private void frmConnectionProfiles_Load(object sender, System.EventArgs e)
		{
			try
			{
				listViewProfiles.Items.Clear();

				// CreateSubKey opens the key under the current user, creating it on first use, and
				// returns it writable for the later SetValue and DeleteValue calls.
				Profiles = Registry.CurrentUser.CreateSubKey("Software\\VellaVio\\SQLAndCSharp\\Profiles");

				Connections = Profiles.ValueCount;

				string[] itmString = new string[4];

				valuenames = Profiles.GetValueNames();

				for (int i = 0; i < valuenames.Length; i++)
				{
					// Each value's text and its value name go to UserProfile; the name becomes the
					// profile's keyName.
					UserProfile profile = new UserProfile((string)Profiles.GetValue(valuenames[i]), valuenames[i]);

					itmString[0] = profile.serverName;

					itmString[1] = profile.database;

					itmString[2] = (profile.trusted) ? "Trusted" : profile.userName;

					itmString[3] = profile.password;

					ListViewItem item = new ListViewItem(itmString);

					listViewProfiles.Items.Add(item);

					item.Tag = profile;


				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error: " + ex.Message);
			}
			// Selecting the first item raises SelectedIndexChanged, which enables Edit, Remove and
			// OK; with no items, those buttons are disabled directly.
			if (listViewProfiles.Items.Count != 0)
				listViewProfiles.Items[0].Selected = true;
			else
			{
				btnEdit.Enabled = false;
				btnRemove.Enabled = false;
				btnOk.Enabled = false;
			}



			// Created after the try, so Add and Edit have a dialog even when reading the profiles
			// failed.
			BC = new frmBuildConnection(server);

		}



		/// <summary>
		/// Enables/Disables the buttons 
		/// </summary>
		private void listViewProfiles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listViewProfiles.SelectedItems.Count > 0)
			{
				btnEdit.Enabled = true;
				btnRemove.Enabled = true;
				btnOk.Enabled = true;
			}
			else
			{
				btnEdit.Enabled = false;
				btnRemove.Enabled = false;
				btnOk.Enabled = false;
			}
		}


		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The registry value is deleted before the list item, so if the delete fails the
				// item stays in the list.
				Profiles.DeleteValue(((UserProfile)listViewProfiles.SelectedItems[0].Tag).keyName);

				listViewProfiles.Items.RemoveAt(listViewProfiles.SelectedIndices[0]);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error: " + ex.Message);
			}
			// The first remaining profile is then selected, so Edit, Remove and OK have a
			// selection to act on.
			if (listViewProfiles.Items.Count > 0)
			{
				listViewProfiles.Items[0].Selected = true;
				btnEdit.Enabled = true;
				btnRemove.Enabled = true;
				btnOk.Enabled = true;
			}
			else
			{
				btnEdit.Enabled = false;
				btnRemove.Enabled = false;
				btnOk.Enabled = false;
			}
		} //End btnRemove_Click()
	}
}
