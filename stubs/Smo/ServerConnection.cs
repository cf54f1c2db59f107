// Stand-in for Microsoft.SqlServer.Management.Common (SQL Server Management Objects): SQL Server
// cannot run here, so this connects to a MariaDB server through MySqlConnector.
using System;
using System.Collections.Generic;
using MySqlConnector;

namespace Microsoft.SqlServer.Management.Common
{
	public class ServerConnection
	{
		/// <summary>
		/// MariaDB's local socket, where a trusted login is the current user of this machine.
		/// </summary>
		public const string LocalSocket = "/run/mysqld/mysqld.sock";

		private MySqlConnection connection;
		private Dictionary<string, int> ids = new Dictionary<string, int>();

		/// <summary>
		/// "host" or "host,port", as SQL Server writes it.
		/// </summary>
		public string ServerInstance { get; set; }
		public bool LoginSecure { get; set; }
		public string Login { get; set; }
		public string Password { get; set; }

		/// <summary>
		/// Opens the connection; a login the server refuses throws the server's error.
		/// </summary>
		public void Connect()
		{
			Disconnect();
			MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
			if (LoginSecure)
			{
				builder.Server = LocalSocket;
				builder.ConnectionProtocol = MySqlConnectionProtocol.UnixSocket;
				builder.UserID = Environment.UserName;
			}
			else
			{
				string[] parts = (ServerInstance ?? "").Split(',');
				builder.Server = parts[0].Trim();
				if (parts.Length > 1)
					builder.Port = uint.Parse(parts[1].Trim());
				builder.UserID = Login ?? "";
				builder.Password = Password ?? "";
			}
			builder.Pooling = false;
			// A procedure body written for SQL Server may name a variable of its own with "@".
			builder.AllowUserVariables = true;
			MySqlConnection opened = new MySqlConnection(builder.ConnectionString);
			opened.Open();
			connection = opened;
		}

		public void Disconnect()
		{
			if (connection != null)
				connection.Close();
			connection = null;
		}

		/// <summary>
		/// The same number for the same object for as long as this connection object lives.
		/// </summary>
		internal int IdOf(string key)
		{
			int id;
			if (!ids.TryGetValue(key, out id))
			{
				id = ids.Count + 1;
				ids.Add(key, id);
			}
			return id;
		}

		/// <summary>
		/// The rows the server gives; none while not connected.
		/// </summary>
		internal List<object[]> Query(string sql, params object[] values)
		{
			List<object[]> rows = new List<object[]>();
			if (connection == null)
				return rows;
			using (MySqlCommand command = Command(sql, values))
			using (MySqlDataReader reader = command.ExecuteReader())
				while (reader.Read())
				{
					object[] row = new object[reader.FieldCount];
					reader.GetValues(row);
					rows.Add(row);
				}
			return rows;
		}

		internal void Execute(string sql)
		{
			using (MySqlCommand command = Command(sql))
				command.ExecuteNonQuery();
		}

		private MySqlCommand Command(string sql, params object[] values)
		{
			MySqlCommand command = new MySqlCommand(sql, connection);
			for (int i = 0; i < values.Length; i++)
				command.Parameters.AddWithValue("@p" + i, values[i]);
			return command;
		}
	}
}
