/*
 * Builds and queries the tests' MariaDB database. Make drops and recreates the database with two
 * tables, a login limited to it, and two procedures owned by that login. Execute and Scalar run
 * SQL through a new connection from Open, and SaveProfile stores the login as the application's
 * connection profile.
 */
using System;
using MySqlConnector;
using SQLAndCSharp.Source.App.Classes;

namespace SQLAndCSharp.Tests
{
	/// <summary>
	/// The tests' own database and login on the local MariaDB server, made anew as root over its
	/// socket.
	/// </summary>
	public static class TestDatabase
	{
		public const string Name = "sqlcs_test";
		public const string User = "sqlcs";
		public const string Password = "sqlcs_pw";

		public static void Make()
		{
			// Dropping first gives each run empty tables, while "if not exists" keeps the login
			// from an earlier run and the grant is applied again.
			Execute(
				"drop database if exists sqlcs_test",
				"create database sqlcs_test",
				"create table sqlcs_test.customer (id int auto_increment primary key, name varchar(50) not null, born datetime, active bit)",
				"create table sqlcs_test.orders (orderid int primary key, customerid int, amount decimal(10,2))",
				"create user if not exists 'sqlcs'@'localhost' identified by 'sqlcs_pw'",
				"grant all on sqlcs_test.* to 'sqlcs'@'localhost'",
				"create definer='sqlcs'@'localhost' procedure sqlcs_test.findcustomer(in id int, in name varchar(50)) select * from customer where customer.id=id",
				"create definer='sqlcs'@'localhost' procedure sqlcs_test.allcustomers() select * from customer");
		}

		public static void Execute(params string[] statements)
		{
			// All statements share one connection and run in order, and the first failure throws
			// and skips the rest.
			using (MySqlConnection connection = Open())
				foreach (string statement in statements)
					using (MySqlCommand command = new MySqlCommand(statement, connection))
						command.ExecuteNonQuery();
		}

		public static object Scalar(string sql, params object[] values)
		{
			using (MySqlConnection connection = Open())
			using (MySqlCommand command = new MySqlCommand(sql, connection))
			{
				// Values bind by position as @p0, @p1 and so on, as in Scalar("select name from
				// customer where id=@p0", 1).
				for (int i = 0; i < values.Length; i++)
					command.Parameters.AddWithValue("@p" + i, values[i]);
				// ExecuteScalar gives back the first column of the first row.
				return command.ExecuteScalar();
			}
		}

		private static MySqlConnection Open()
		{
			MySqlConnection connection = new MySqlConnection(
				"Server=/run/mysqld/mysqld.sock;Protocol=Unix;User ID=" + Environment.UserName + ";Pooling=false;AllowUserVariables=true");
			connection.Open();
			return connection;
		}

		/// <summary>
		/// The tests' login, saved as the only connection profile.
		/// </summary>
		public static void SaveProfile()
		{
			App.SaveProfiles(new UserProfile("localhost", User, Password, Name, "0", false));
		}
	}
}
