/*
 * Connects a shared SMO Server object to SQL Server using settings stored by setServer, then fills
 * Windows Forms controls from that server's catalog. setServer only records the server name, login
 * and authentication mode; Connect applies them to the server's connection context, and reConnect
 * reopens with whatever the context already holds. The tree builders walk databases, tables and
 * stored procedures and put each object's numeric ID, as a string, into its node's Tag.
 * BuildUpListView takes database and table IDs to list a table's columns. Connection errors are
 * shown in a message box and not thrown, so callers get no failure signal.
 */
namespace SQLAndCSharp.Source.App.Classes
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.SqlServer.Management.Smo;

	public class FillUpDatabaseExplorer
	{
		/// <summary>
		/// These values reach the connection context only when Connect runs, so changing them has
		/// no effect until the next Connect.
		/// </summary>
		public string serverName, userName, password;
		public bool trustedConnection;

		/// <summary>
		/// Created once in the constructor and reused across reconnects; every tree and list
		/// builder reads from it, so it must be connected first.
		/// </summary>
		public Server server;

		public FillUpDatabaseExplorer()
		{
			server = new Server();
		}

		public void setServer(string serv, string uid, string pwd, bool trusCon)
		{
			serverName = serv;

			userName = uid;

			password = pwd;

			trustedConnection = trusCon;
		}

		public void Connect()
		{
			try
			{
				// Dropping any open connection first lets the new instance and login settings
				// below take effect on the next Connect.
				server.ConnectionContext.Disconnect();

				server.ConnectionContext.ServerInstance = serverName;

				// With a trusted connection the Windows identity is used, and the stored user name
				// and password are not applied.
				if (trustedConnection)

					server.ConnectionContext.LoginSecure = true;

				else
				{
					server.ConnectionContext.LoginSecure = false;

					server.ConnectionContext.Login = userName;

					server.ConnectionContext.Password = password;
				}

				server.ConnectionContext.Connect();
			}
			catch (Exception e)
			{
				MessageBox.Show("Error: " + e.Message);
			}
		}

		/// <summary>
		/// Reconnects to sql server
		/// </summary>
		public void reConnect()
		{
			// Keeps the instance and login already set on the connection context, so it repeats
			// the settings of the last Connect.
			try
			{
				server.ConnectionContext.Disconnect();

				server.ConnectionContext.Connect();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error :" + ex.Message);
			}
		}

		/// <summary>
		/// Builds up the treeview for Database Explorer, containing databases, tables,
		/// and procedures.
		/// </summary>
		/// <param name="tv"></param>
		public void BuildUpTree(TreeView tv)
		{
			// The counters i and j track the index of the node just appended, because Add puts
			// each new child last; for the second database that passes the null check, i is 1 and
			// Nodes[1] is its node.
			tv.Nodes.Clear();
			tv.Nodes.Add(serverName);
			tv.Nodes[0].ImageIndex = 1;
			int i = -1;
			int j = -1;

			foreach (Database d in server.Databases)
				if (d.Name != null)
				{
					d.Initialize();
					i++; //Database Count
					tv.Nodes[0].Nodes.Add(d.Name);
					// BuildUpTreeNoSystem converts this ID string back with Convert.ToInt32 for
					// ItemById.
					tv.Nodes[0].Nodes[i].Tag = d.ID.ToString();
					tv.Nodes[0].Nodes[i].Nodes.Add("Tables");
					tv.Nodes[0].Nodes[i].Nodes.Add("Procedures");

					if (d.IsSystemObject)
						tv.Nodes[0].Nodes[i].ImageIndex = 3;
					else
						tv.Nodes[0].Nodes[i].ImageIndex = 2;

					tv.Nodes[0].Nodes[i].Nodes[0].ImageIndex = 4;
					tv.Nodes[0].Nodes[i].Nodes[1].ImageIndex = 7;
					// Reset so that table numbering restarts at 0 under each database.
					j = -1;
					// An error while reading tables is swallowed; the Tables folder keeps the
					// nodes added before the failure, and the procedures pass still runs.
					try
					{
						foreach (Table t in d.Tables)
							if (t.Name != null)
							{
								j++; //Table Count
								tv.Nodes[0].Nodes[i].Nodes[0].Nodes.Add(t.Name);
								tv.Nodes[0].Nodes[i].Nodes[0].Nodes[j].Tag = t.ID.ToString();

								if (t.IsSystemObject)
									tv.Nodes[0].Nodes[i].Nodes[0].Nodes[j].ImageIndex = 6;
								else
									tv.Nodes[0].Nodes[i].Nodes[0].Nodes[j].ImageIndex = 5;

							}
					}
					catch (Exception)
					{
					}
					try
					{
						// Procedures are numbered from 0 again under the second folder, Nodes[1].
						j = -1;
						foreach (StoredProcedure stp in d.StoredProcedures)
							if (stp.Name != null)
							{
								j++; //Stored Procedure Count 
								tv.Nodes[0].Nodes[i].Nodes[1].Nodes.Add(stp.Name);
								tv.Nodes[0].Nodes[i].Nodes[1].Nodes[j].Tag = stp.ID.ToString();

								if (stp.IsSystemObject)
									tv.Nodes[0].Nodes[i].Nodes[1].Nodes[j].ImageIndex = 9;
								else
									tv.Nodes[0].Nodes[i].Nodes[1].Nodes[j].ImageIndex = 8;
							}
					}
					catch (Exception)
					{
					}
				}
			tv.Nodes[0].Expand();
		} //End BuildUpTree()

		/// <summary>
		/// Builds up the treeview, without showing any system objects.
		/// </summary>
		/// <param name="tv"></param>
		public void BuildUpTreeNoSystem(TreeView tv)
		{
			tv.Nodes.Clear();
			tv.Nodes.Add(serverName);
			tv.Nodes[0].ImageIndex = 1;
			int i = -1;

			// All database nodes are added first; later passes fill in tables and procedures,
			// finding each database again by the ID in its node's Tag.
			foreach (Database d in server.Databases)
				if (d.Name != null && !d.IsSystemObject)
				{
					i++; //Database Count
					tv.Nodes[0].Nodes.Add(d.Name);
					tv.Nodes[0].Nodes[i].Tag = d.ID.ToString();
					tv.Nodes[0].Nodes[i].Nodes.Add("Tables");
					tv.Nodes[0].Nodes[i].Nodes.Add("Procedures");
					tv.Nodes[0].Nodes[i].ImageIndex = 2;
					tv.Nodes[0].Nodes[i].Nodes[0].ImageIndex = 4;
					tv.Nodes[0].Nodes[i].Nodes[1].ImageIndex = 7;
				}
			// Each database's tables are read inside their own try, so a failure skips only that
			// database's remaining tables.
			for (i = 0; i < tv.Nodes[0].Nodes.Count; i++)
			{
				int j = -1;
				try
				{
					foreach (Table t in server.Databases.ItemById(Convert.ToInt32(tv.Nodes[0].Nodes[i].Tag)).Tables)
						if (t.Name != null && !t.IsSystemObject)
						{
							j++; //Table Count
							tv.Nodes[0].Nodes[i].Nodes[0].Nodes.Add(t.Name);
							tv.Nodes[0].Nodes[i].Nodes[0].Nodes[j].Tag = t.ID.ToString();
							tv.Nodes[0].Nodes[i].Nodes[0].Nodes[j].ImageIndex = 5;
						}
				}
				catch (Exception)
				{
				}
			}
			for (i = 0; i < tv.Nodes[0].Nodes.Count; i++)
			{
				int j = -1;
				try
				{
					foreach (StoredProcedure stp in server.Databases.ItemById(Convert.ToInt32(tv.Nodes[0].Nodes[i].Tag)).StoredProcedures)
						if (stp.Name != null && !stp.IsSystemObject)
						{
							j++; //Stored Procedure Count 
							tv.Nodes[0].Nodes[i].Nodes[1].Nodes.Add(stp.Name);
							tv.Nodes[0].Nodes[i].Nodes[1].Nodes[j].Tag = stp.ID.ToString();
							tv.Nodes[0].Nodes[i].Nodes[1].Nodes[j].ImageIndex = 8;
						}
				}
				catch (Exception)
				{
				}
			}
			tv.Nodes[0].Expand();
		} //End BuildUpTreeNoSystem()

		/// <summary>
		/// Builds up the listview, containing all columns of a table.
		/// </summary>
		/// <param name="clb"></param>
		/// <param name="DatabaseID"></param>
		/// <param name="TableID"></param>
		public void BuildUpListView(ListView clb, int DatabaseID, int TableID)
		{
			// The second text shows type and length; for example, an identity column of type int
			// with MaximumLength 4 shows "int(4):AutoNumber", and without identity it shows
			// "int(4)".
			clb.Items.Clear();
			string[] itmString = new string[2];
			foreach (Column c in server.Databases.ItemById(DatabaseID).Tables.ItemById(TableID).Columns)
				if (c.Name != null)
				{
					if (c.Identity)
					{
						itmString[0] = c.Name;
						itmString[1] = c.DataType.Name + "(" + c.DataType.MaximumLength + ")" + ":AutoNumber";
					}
					else
					{
						itmString[0] = c.Name;
						itmString[1] = c.DataType.Name + "(" + c.DataType.MaximumLength + ")";
					}
					ListViewItem item = new ListViewItem(itmString);

					// Tag holds the column's name, type name, length text, identity flag and
					// primary-key flag for whatever reads the item.
					item.Tag = new Attribute(c.Name, c.DataType.Name, c.DataType.MaximumLength.ToString(), c.Identity, c.InPrimaryKey);

					clb.Items.Add(item);
					// Every column starts checked; primary-key columns get image 11 and blue text,
					// and the others get image 10.
					clb.Items[clb.Items.Count - 1].Checked = true;
					if (c.InPrimaryKey)
					{
						clb.Items[clb.Items.Count - 1].ImageIndex = 11;
						clb.Items[clb.Items.Count - 1].ForeColor = Color.RoyalBlue;
					}
					else

						clb.Items[clb.Items.Count - 1].ImageIndex = 10;
				}
		} //End BuildUpListView()
	}
}
