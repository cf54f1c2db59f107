using System;

namespace SQLAndCSharp.Source.App.Classes
{
	/// <summary>
	/// A connection profile, kept as one registry value under its key name. ToString() writes the
	/// value that the second constructor reads back.
	/// </summary>
	public class UserProfile
	{
		public string serverName, userName, password, database, keyName;
		public bool trusted;

		public UserProfile(string serverName, string userName, string password, string database, string keyName, bool trusted)
		{
			this.serverName = serverName;
			this.userName = userName;
			this.password = password;
			this.database = database;
			this.keyName = keyName;
			this.trusted = trusted;
		}

		public UserProfile(string value, string keyName)
		{
			string[] fields = value.Split('\t');
			this.serverName = fields[0];
			this.userName = fields[1];
			this.password = fields[2];
			this.database = fields[3];
			this.trusted = Convert.ToBoolean(fields[4]);
			this.keyName = keyName;
		}

		public override string ToString()
		{
			return serverName + "\t" + userName + "\t" + password + "\t" + database + "\t" + trusted.ToString();
		}
	}
}
