/*
 * Drives connecting, the profile dialogs, the explorer tree and closing through the real forms
 * against a live server. Dialogs are answered by handlers registered with App.WhenShown before the
 * click that opens them, and their results are copied into locals and asserted once control comes
 * back. Every test starts from the database the constructor rebuilds, and most save one profile
 * with TestDatabase.SaveProfile and start connected. The helpers read the profile list as sorted
 * "server|database|user" strings, select a profile by its database column, and read the profiles
 * as stored in the registry.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using SQLAndCSharp.Source.App.Classes;
using SQLAndCSharp.Source.GUI.Forms;
using Xunit;

namespace SQLAndCSharp.Tests
{
	/// <summary>
	/// Connection profiles, connecting, the explorer and exit, against the local MariaDB server.
	/// </summary>
	public class ConnectionTests
	{
		/// <summary>
		/// xUnit builds a new instance for every test, so the test database is rebuilt before each
		/// one and no test sees another's changes.
		/// </summary>
		public ConnectionTests()
		{
			TestDatabase.Make();
		}

		/// <summary>
		/// Sorting makes the result independent of the order the profiles were added or loaded; for
		/// example, information_schema sorts before sqlcs_test.
		/// </summary>
		private static string[] Listed(frmConnectionProfiles profiles)
		{
			return App.Field<ListView>(profiles, "listViewProfiles").Items.Cast<ListViewItem>()
				.Select(item => item.SubItems[0].Text + "|" + item.SubItems[1].Text + "|" + item.SubItems[2].Text).OrderBy(s => s).ToArray();
		}

		/// <summary>
		/// Matches on the second column, the database; First throws if no profile has that
		/// database, so the profile must already be listed.
		/// </summary>
		private static void SelectProfile(frmConnectionProfiles profiles, string database)
		{
			App.Field<ListView>(profiles, "listViewProfiles").Items
				.Cast<ListViewItem>().First(item => item.SubItems[1].Text == database).Selected = true;
		}

		/// <summary>
		/// Each registry value is named by the profile's index and holds its tab-separated fields,
		/// so "0=..." is the first saved profile; the key must exist, because its result is used
		/// without a null check.
		/// </summary>
		private static string[] Saved()
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey(App.ProfilesKey);
			return key.GetValueNames().Select(name => name + "=" + key.GetValue(name)).OrderBy(s => s).ToArray();
		}

		/// <summary>
		/// Add builds a profile in frmBuildConnection, with the database picked from the list the
		/// server gives; Edit changes it in place; Remove deletes one; the rest are listed at the next
		/// start.
		/// </summary>
		[Fact]
		public void ProfilesAreAddedEditedRemovedAndListedAtTheNextStart()
		{
			App.Run(delegate
			{
				// Starts from no profiles, which afterAdd relies on when it expects exactly the
				// two entries added below.
				App.SaveProfiles();
				string[] databases = null;
				string[] afterAdd = null, afterEdit = null, savedAfterEdit = null;
				bool editOpenedOnLogin = false;
				string editPassword = null;
				App.Start(delegate(frmConnectionProfiles profiles)
				{
					foreach (string database in new[] { TestDatabase.Name, "information_schema" })
					{
						// Registered before btnAdd is clicked, so the handler is in place when the
						// build dialog opens; one is registered for each pass of the loop.
						App.WhenShown<frmBuildConnection>(delegate(frmBuildConnection build)
						{
							App.Field<TextBox>(build, "txtServerName").Text = "localhost";
							// The second tab holds the login fields; the Edit check below expects
							// the dialog to reopen on this same tab.
							build.tbcBuildConnection.SelectedIndex = 1;
							build.txtSqlUserName.Text = TestDatabase.User;
							build.txtSqlPassword.Text = TestDatabase.Password;
							// Entering the combo fills it from the server with the databases this
							// login can see; both passes overwrite databases with the same list.
							App.Raise(build.cboSqlDatabaseName, "OnEnter", EventArgs.Empty);
							databases = build.cboSqlDatabaseName.Items.Cast<string>().ToArray();
							build.cboSqlDatabaseName.SelectedItem = database;
							App.Click(build, "btnOk");
						});
						App.Click(profiles, "btnAdd");
					}
					afterAdd = Listed(profiles);

					SelectProfile(profiles, TestDatabase.Name);
					App.WhenShown<frmBuildConnection>(delegate(frmBuildConnection build)
					{
						// Read when Edit opens, before anything is changed, so they show what was
						// stored by Add.
						editOpenedOnLogin = build.tbcBuildConnection.SelectedIndex == 1;
						editPassword = build.txtSqlPassword.Text;
						// Ticking the blank-password box is the only edit; the listing does not
						// show the password, so afterEdit must equal afterAdd, while the registry
						// shows the first profile's password field empty.
						build.chkSqlBlankPassword.Checked = true;
						App.Click(build, "btnOk");
					});
					App.Click(profiles, "btnEdit");
					afterEdit = Listed(profiles);
					// Read before Remove, so both profiles are still saved here.
					savedAfterEdit = Saved();

					SelectProfile(profiles, "information_schema");
					App.Click(profiles, "btnRemove");
					// Cancel closes the profile window without connecting.
					profiles.CancelButton.PerformClick();
				});
				App.Exit();

				// The combo lists the server's databases in this order, with information_schema
				// first.
				Assert.Equal(new[] { "information_schema", TestDatabase.Name }, databases);
				Assert.Equal(new[] { "localhost|information_schema|sqlcs", "localhost|sqlcs_test|sqlcs" }, afterAdd);
				Assert.True(editOpenedOnLogin);
				Assert.Equal(TestDatabase.Password, editPassword);
				Assert.Equal(afterAdd, afterEdit);
				Assert.Equal(new[] { "0=localhost\tsqlcs\t\tsqlcs_test\tFalse", "1=localhost\tsqlcs\tsqlcs_pw\tinformation_schema\tFalse" },
					savedAfterEdit);

				string[] atNextStart = null;
				App.Start(delegate(frmConnectionProfiles profiles)
				{
					atNextStart = Listed(profiles);
					profiles.CancelButton.PerformClick();
				});
				App.Exit();
				// Only the edited profile comes back after a restart, so the removal was
				// persisted.
				Assert.Equal(new[] { "localhost|sqlcs_test|sqlcs" }, atNextStart);
			});
		}
			/// <summary>
			/// Keeps the children in tree order, so the assertions below also check the order of
			/// nodes.
			/// </summary>
			private static string[] Children(TreeNode node)
		{
			return node.Nodes.Cast<TreeNode>().Select(child => child.Text).ToArray();
		}

		/// <summary>
		/// OK on a profile connects, and the explorer lists the login's user databases with their
		/// tables and procedures; a wrong password shows the server's error.
		/// </summary>
		[Fact]
		public void OkOnAProfileConnectsAndAWrongPasswordShowsTheServersError()
		{
			App.Run(delegate
			{
				TestDatabase.SaveProfile();
				App.StartConnected();
				Assert.True(MainClass.DBExplorer.DATABaseExplorer.Enabled);
				// App.Node() with no names is the server node; with system objects off it holds
				// only the user database.
				Assert.Equal(new[] { TestDatabase.Name }, Children(App.Node()));
				Assert.Equal(new[] { "Tables", "Procedures" }, Children(App.Node(TestDatabase.Name)));
				Assert.Equal(new[] { "customer", "orders" }, Children(App.Node(TestDatabase.Name, "Tables")));
				Assert.Equal(new[] { "allcustomers", "findcustomer" }, Children(App.Node(TestDatabase.Name, "Procedures")));
				App.Exit();

				// Same server, user and database as the working profile but the wrong password, so
				// the failure can only come from the login.
				App.SaveProfiles(new UserProfile("localhost", TestDatabase.User, "wrong", TestDatabase.Name, "0", false));
				Func<string> message = null;
				App.Start(delegate(frmConnectionProfiles profiles)
				{
					// The returned function is read after App.Exit, once the message box has been
					// shown and captured.
					message = App.WhenMessageShown();
					App.Click(profiles, "btnOk");
				});
				App.Exit();
				// The text starts with "Error: " followed by the server's own access-denied
				// message.
				Assert.StartsWith("Error: Access denied for user 'sqlcs'@'localhost'", message());
			});
		}

		/// <summary>
		/// Cancel leaves the window disabled; File > Open Profile and OK enable it and
		/// build the tree.
		/// </summary>
		[Fact]
		public void CancelDisablesTheWindowAndOpenProfileEnablesItAgain()
		{
			App.Run(delegate
			{
				TestDatabase.SaveProfile();
				App.Start(delegate(frmConnectionProfiles profiles) { profiles.CancelButton.PerformClick(); });
				// Kept as functions so the same eight checks run twice: all false after Cancel and
				// all true after Open Profile; the last one tests the Edit menu's visibility
				// rather than its enabled state.
				Func<bool>[] enabled =
				{
					() => MainClass.DBExplorer.DATABaseExplorer.Enabled,
					() => MainClass.MainToolBar.ToolBar.Enabled,
					() => MainClass.TWM.TABBEDGroup.Enabled,
					() => App.Menu("&File", 3).Enabled,
					() => App.Menu("&File", 5).Enabled,
					() => App.Menu("&File", 6).Enabled,
					() => App.Menu("&Tools", 2).Enabled,
					() => MainClass.MainMenu.MAINMenu.MenuCommands["&Edit"].Visible
				};
				Assert.All(enabled, state => Assert.False(state()));
				// Without a connection the tree has no nodes at all.
				Assert.Empty(MainClass.DBExplorer.DATABaseExplorer.tvDatabaseExplorer.Nodes);

				App.WhenShown<frmConnectionProfiles>(delegate(frmConnectionProfiles profiles) { App.Click(profiles, "btnOk"); });
				// Opens the profile window again, where the handler registered above clicks OK.
				App.Menu("&File", 1).PerformClick();
				Assert.All(enabled, state => Assert.True(state()));
				Assert.Equal(new[] { "customer", "orders" }, Children(App.Node(TestDatabase.Name, "Tables")));
				App.Exit();
			});
		}

		/// <summary>
		/// Show System Objects adds the system databases, unticked it takes them away; Refresh
		/// shows a table made on the server since.
		/// </summary>
		[Fact]
		public void ShowSystemObjectsAndRefreshRebuildTheTree()
		{
			App.Run(delegate
			{
				TestDatabase.SaveProfile();
				App.StartConnected();
				CheckBox systemObjects = MainClass.DBExplorer.DATABaseExplorer.chkSystemObjects;
				// System databases are hidden by default.
				Assert.Null(App.Node("information_schema"));
				systemObjects.Checked = true;
				// Ticking the box rebuilds the tree at once with information_schema and its
				// tables, and the user database is still present.
				Assert.NotNull(App.Node("information_schema", "Tables", "TABLES"));
				Assert.NotNull(App.Node(TestDatabase.Name, "Tables", "customer"));
				systemObjects.Checked = false;
				Assert.Null(App.Node("information_schema"));

				// Created straight on the server, so the tree does not show it until Refresh is
				// clicked.
				TestDatabase.Execute("create table sqlcs_test.invoice (id int primary key)");
				Assert.Null(App.Node(TestDatabase.Name, "Tables", "invoice"));
				App.Raise(MainClass.DBExplorer.DATABaseExplorer.linkLabelRefresh, "OnClick", EventArgs.Empty);
				Assert.NotNull(App.Node(TestDatabase.Name, "Tables", "invoice"));
				App.Exit();
			});
		}

		/// <summary>
		/// A database node, or the server node, clears the column list, hides the table pages
		/// and disables the procedure editors.
		/// </summary>
		[Fact]
		public void SelectingADatabaseOrTheServerClearsAndDisablesTheOutput()
		{
			App.Run(delegate
			{
				TestDatabase.SaveProfile();
				App.StartConnected();
				// Each pass first selects the customer table so that the output is full, then
				// selects the database or the server node and checks that all of it was reset.
				foreach (TreeNode node in new[] { App.Node(TestDatabase.Name), App.Node() })
				{
					App.Select(App.Node(TestDatabase.Name, "Tables", "customer"));
					// The customer table has four columns.
					Assert.Equal(4, MainClass.DBExplorer.DATABaseExplorer.clstAttributes.Items.Count);
					Assert.False(MainClass.TWM.TLProcedure.TabPages[0].Hidden);

					App.Select(node);
					Assert.Empty(MainClass.DBExplorer.DATABaseExplorer.clstAttributes.Items);
					// The first five pages of each of the three tab groups are hidden.
					for (int i = 0; i < 5; i++)
					{
						Assert.True(MainClass.TWM.TLProcedure.TabPages[i].Hidden);
						Assert.True(MainClass.TWM.TLFunction.TabPages[i].Hidden);
						Assert.True(MainClass.TWM.TLFunctionCall.TabPages[i].Hidden);
					}
					Assert.False(MainClass.TWM.SPOpen.txtEditingArea.Enabled);
					Assert.False(MainClass.TWM.SPFOpen.txtEditingArea.Enabled);
					Assert.Equal("", MainClass.TWM.TLFunction.TabPages[5].Title);
					Assert.Equal("", MainClass.TWM.TLFunctionCall.TabPages[6].Title);
					// A click in the emptied column list writes no procedure.
					string insert = MainClass.TWM.Pinsert.txtEditingArea.Text;
					// A left-button release at (5, 5) over the empty list; the insert procedure
					// text must be left as it was.
					App.Raise(MainClass.DBExplorer.DATABaseExplorer.clstAttributes, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
					Assert.Equal(insert, MainClass.TWM.Pinsert.txtEditingArea.Text);
				}
				App.Exit();
			});
		}

		/// <summary>
		/// Closing the main window closes the connection and ends the program, once.
		/// </summary>
		[Fact]
		public void ClosingTheMainWindowDisconnectsAndEnds()
		{
			App.Run(delegate
			{
				TestDatabase.SaveProfile();
				App.StartConnected();
				// While connected, the server object lists databases; after the close that list is
				// empty.
				Assert.NotEmpty(MainClass.BUT.server.Databases.Cast<object>());
				MainClass.MainFormObj.Close();
				// Lets the queued close messages be handled before the window's state is checked.
				Application.DoEvents();
				Assert.False(MainClass.MainFormObj.Visible);
				Assert.Empty(MainClass.BUT.server.Databases.Cast<object>());
			});
		}
	}
}
