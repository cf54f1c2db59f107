/*
 * Collects a server, a login and a database for a connection profile. The caller sets serverName,
 * and also reload if it has preset a password, shows the form, and then reads the public fields.
 * Only btnOk_Click clears cancel, so closing any other way reports a cancel. The trusted choice
 * has no field and is read from the public chkTrusted. The Server passed in is reconnected with
 * the entered login each time the database list gets focus.
 */
namespace SQLAndCSharp.Source.GUI.Forms
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.SqlServer.Management.Smo;

	/// <summary>
	/// Builds a connection profile: the server on the first page; the login and the database, picked
	/// from the list the server gives for that login, on the second. OK leaves the choices in the
	/// public fields with cancel false.
	/// </summary>
	public class frmBuildConnection : System.Windows.Forms.Form
	{
		/// <summary>
		/// These fields are overwritten only by OK. The caller's serverName is also the value shown
		/// when the form opens.
		/// </summary>
		public string serverName = "";
		public string username = "";
		public string password = "";
		public string database = "";
		/// <summary>
		/// Set when the caller has put a saved password in txtSqlPassword; otherwise it is cleared
		/// on opening.
		/// </summary>
		public bool reload = false;
		public bool cancel = true;

		public System.Windows.Forms.TabControl tbcBuildConnection;
		private System.Windows.Forms.TabPage tabServer;
		private System.Windows.Forms.TabPage tabLogin;
		private System.Windows.Forms.Label lblServerName;
		private System.Windows.Forms.TextBox txtServerName;
		public System.Windows.Forms.CheckBox chkTrusted;
		private System.Windows.Forms.Label lblSqlUserName;
		public System.Windows.Forms.TextBox txtSqlUserName;
		private System.Windows.Forms.Label lblSqlPassword;
		public System.Windows.Forms.TextBox txtSqlPassword;
		public System.Windows.Forms.CheckBox chkSqlBlankPassword;
		private System.Windows.Forms.Label lblSqlDatabaseName;
		public System.Windows.Forms.ComboBox cboSqlDatabaseName;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		private Server server;

		public frmBuildConnection(Server server)
		{
			InitializeComponent();
			this.server = server;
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
			this.tbcBuildConnection = new System.Windows.Forms.TabControl();
			this.tabServer = new System.Windows.Forms.TabPage();
			this.tabLogin = new System.Windows.Forms.TabPage();
			this.lblServerName = new System.Windows.Forms.Label();
			this.txtServerName = new System.Windows.Forms.TextBox();
			this.chkTrusted = new System.Windows.Forms.CheckBox();
			this.lblSqlUserName = new System.Windows.Forms.Label();
			this.txtSqlUserName = new System.Windows.Forms.TextBox();
			this.lblSqlPassword = new System.Windows.Forms.Label();
			this.txtSqlPassword = new System.Windows.Forms.TextBox();
			this.chkSqlBlankPassword = new System.Windows.Forms.CheckBox();
			this.lblSqlDatabaseName = new System.Windows.Forms.Label();
			this.cboSqlDatabaseName = new System.Windows.Forms.ComboBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tbcBuildConnection.SuspendLayout();
			this.tabServer.SuspendLayout();
			this.tabLogin.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbcBuildConnection
			// 
			this.tbcBuildConnection.Controls.Add(this.tabServer);
			this.tbcBuildConnection.Controls.Add(this.tabLogin);
			this.tbcBuildConnection.Location = new System.Drawing.Point(8, 8);
			this.tbcBuildConnection.Name = "tbcBuildConnection";
			this.tbcBuildConnection.SelectedIndex = 0;
			this.tbcBuildConnection.Size = new System.Drawing.Size(352, 200);
			this.tbcBuildConnection.TabIndex = 0;
			// 
			// tabServer
			// 
			this.tabServer.Controls.Add(this.txtServerName);
			this.tabServer.Controls.Add(this.lblServerName);
			this.tabServer.Location = new System.Drawing.Point(4, 22);
			this.tabServer.Name = "tabServer";
			this.tabServer.Size = new System.Drawing.Size(344, 174);
			this.tabServer.TabIndex = 0;
			this.tabServer.Text = "Server";
			// 
			// lblServerName
			// 
			this.lblServerName.Location = new System.Drawing.Point(16, 24);
			this.lblServerName.Name = "lblServerName";
			this.lblServerName.Size = new System.Drawing.Size(312, 16);
			this.lblServerName.TabIndex = 0;
			this.lblServerName.Text = "Server name (host, or host,port):";
			// 
			// txtServerName
			// 
			this.txtServerName.Location = new System.Drawing.Point(16, 48);
			this.txtServerName.Name = "txtServerName";
			this.txtServerName.Size = new System.Drawing.Size(312, 20);
			this.txtServerName.TabIndex = 1;
			this.txtServerName.Text = "";
			// 
			// tabLogin
			// 
			this.tabLogin.Controls.Add(this.cboSqlDatabaseName);
			this.tabLogin.Controls.Add(this.lblSqlDatabaseName);
			this.tabLogin.Controls.Add(this.chkSqlBlankPassword);
			this.tabLogin.Controls.Add(this.txtSqlPassword);
			this.tabLogin.Controls.Add(this.lblSqlPassword);
			this.tabLogin.Controls.Add(this.txtSqlUserName);
			this.tabLogin.Controls.Add(this.lblSqlUserName);
			this.tabLogin.Controls.Add(this.chkTrusted);
			this.tabLogin.Location = new System.Drawing.Point(4, 22);
			this.tabLogin.Name = "tabLogin";
			this.tabLogin.Size = new System.Drawing.Size(344, 174);
			this.tabLogin.TabIndex = 1;
			this.tabLogin.Text = "Login";
			// 
			// chkTrusted
			// 
			this.chkTrusted.Location = new System.Drawing.Point(16, 8);
			this.chkTrusted.Name = "chkTrusted";
			this.chkTrusted.Size = new System.Drawing.Size(312, 20);
			this.chkTrusted.TabIndex = 0;
			this.chkTrusted.Text = "Use a trusted connection (this machine\'s login)";
			this.chkTrusted.CheckedChanged += new System.EventHandler(this.chkTrusted_CheckedChanged);
			// 
			// lblSqlUserName
			// 
			this.lblSqlUserName.Location = new System.Drawing.Point(16, 40);
			this.lblSqlUserName.Name = "lblSqlUserName";
			this.lblSqlUserName.Size = new System.Drawing.Size(96, 16);
			this.lblSqlUserName.TabIndex = 1;
			this.lblSqlUserName.Text = "User name:";
			// 
			// txtSqlUserName
			// 
			this.txtSqlUserName.Location = new System.Drawing.Point(120, 36);
			this.txtSqlUserName.Name = "txtSqlUserName";
			this.txtSqlUserName.Size = new System.Drawing.Size(208, 20);
			this.txtSqlUserName.TabIndex = 2;
			this.txtSqlUserName.Text = "";
			// 
			// lblSqlPassword
			// 
			this.lblSqlPassword.Location = new System.Drawing.Point(16, 68);
			this.lblSqlPassword.Name = "lblSqlPassword";
			this.lblSqlPassword.Size = new System.Drawing.Size(96, 16);
			this.lblSqlPassword.TabIndex = 3;
			this.lblSqlPassword.Text = "Password:";
			// 
			// txtSqlPassword
			// 
			this.txtSqlPassword.Location = new System.Drawing.Point(120, 64);
			this.txtSqlPassword.Name = "txtSqlPassword";
			this.txtSqlPassword.PasswordChar = '*';
			this.txtSqlPassword.Size = new System.Drawing.Size(208, 20);
			this.txtSqlPassword.TabIndex = 4;
			this.txtSqlPassword.Text = "";
			// 
			// chkSqlBlankPassword
			// 
			this.chkSqlBlankPassword.Location = new System.Drawing.Point(120, 88);
			this.chkSqlBlankPassword.Name = "chkSqlBlankPassword";
			this.chkSqlBlankPassword.Size = new System.Drawing.Size(208, 20);
			this.chkSqlBlankPassword.TabIndex = 5;
			this.chkSqlBlankPassword.Text = "Blank password";
			this.chkSqlBlankPassword.CheckedChanged += new System.EventHandler(this.chkSqlBlankPassword_CheckedChanged);
			// 
			// lblSqlDatabaseName
			// 
			this.lblSqlDatabaseName.Location = new System.Drawing.Point(16, 124);
			this.lblSqlDatabaseName.Name = "lblSqlDatabaseName";
			this.lblSqlDatabaseName.Size = new System.Drawing.Size(96, 16);
			this.lblSqlDatabaseName.TabIndex = 6;
			this.lblSqlDatabaseName.Text = "Database:";
			// 
			// cboSqlDatabaseName
			// 
			this.cboSqlDatabaseName.Location = new System.Drawing.Point(120, 120);
			this.cboSqlDatabaseName.Name = "cboSqlDatabaseName";
			this.cboSqlDatabaseName.Size = new System.Drawing.Size(208, 21);
			this.cboSqlDatabaseName.TabIndex = 7;
			this.cboSqlDatabaseName.Enter += new System.EventHandler(this.cboSqlDatabaseName_Enter);
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(208, 216);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(72, 24);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "&OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(288, 216);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "&Cancel";
			// 
			// frmBuildConnection
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(368, 250);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tbcBuildConnection);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBuildConnection";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Build Connection";
			this.VisibleChanged += new System.EventHandler(this.frmBuildConnection_VisibleChanged);
			this.tbcBuildConnection.ResumeLayout(false);
			this.tabServer.ResumeLayout(false);
			this.tabLogin.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// On opening, shows serverName and clears the password unless reload is set; on closing,
		/// turns back to the first page for the next opening.
		/// </summary>
		private void frmBuildConnection_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible)
			{
				// This is reset on every opening, so an OK from an earlier showing of the same
				// form does not carry over.
				cancel = true;
				txtServerName.Text = serverName;
				if (!reload)
					txtSqlPassword.Text = "";
			}
			else
				tbcBuildConnection.SelectedIndex = 0;
		}

		private void chkTrusted_CheckedChanged(object sender, System.EventArgs e)
		{
			txtSqlUserName.Enabled = !chkTrusted.Checked;
			chkSqlBlankPassword.Enabled = !chkTrusted.Checked;
			// The password box is usable only for a SQL login without a blank password. With
			// trusted unchecked and blank checked, it is disabled.
			txtSqlPassword.Enabled = !chkTrusted.Checked && !chkSqlBlankPassword.Checked;
		}

		private void chkSqlBlankPassword_CheckedChanged(object sender, System.EventArgs e)
		{
			// Clearing the box means a blank password really is submitted as empty text.
			if (chkSqlBlankPassword.Checked)
				txtSqlPassword.Text = "";
			txtSqlPassword.Enabled = !chkTrusted.Checked && !chkSqlBlankPassword.Checked;
		}

		/// <summary>
		/// Lists the databases that the server gives for the login entered, before the list is opened.
		/// </summary>
		private void cboSqlDatabaseName_Enter(object sender, System.EventArgs e)
		{
			try
			{
				// Drops any earlier connection, so the server and login typed now are the ones
				// used.
				server.ConnectionContext.Disconnect();
				server.ConnectionContext.ServerInstance = txtServerName.Text;
				server.ConnectionContext.LoginSecure = chkTrusted.Checked;
				server.ConnectionContext.Login = txtSqlUserName.Text;
				server.ConnectionContext.Password = txtSqlPassword.Text;
				server.ConnectionContext.Connect();
				// The list is cleared only after Connect succeeds, so a failed login leaves the
				// previous list in place.
				cboSqlDatabaseName.Items.Clear();
				foreach (Database d in server.Databases)
					cboSqlDatabaseName.Items.Add(d.Name);
			}
			catch (Exception ex)
			{
				// A failure only shows the message. The form stays open and the list is left
				// unchanged.
				MessageBox.Show("Error: " + ex.Message);
			}
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			serverName = txtServerName.Text;
			username = txtSqlUserName.Text;
			password = txtSqlPassword.Text;
			// This uses Text, not the selected item, so a name typed by hand is accepted as well.
			database = cboSqlDatabaseName.Text;
			cancel = false;
		}
	}
}
