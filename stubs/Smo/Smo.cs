// Stand-in for Microsoft.SqlServer.Management.Smo (SQL Server Management Objects): SQL Server
// cannot run here, so this answers from a MariaDB server's information_schema and gives its
// procedures in SQL Server's form.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Smo
{
	public class Server
	{
		private ServerConnection connectionContext = new ServerConnection();

		public ServerConnection ConnectionContext
		{
			get { return connectionContext; }
		}

		public SmoCollection<Database> Databases
		{
			get
			{
				SmoCollection<Database> databases = new SmoCollection<Database>();
				foreach (object[] row in connectionContext.Query(
					"select schema_name from information_schema.schemata order by schema_name"))
					databases.Append(new Database(connectionContext, (string)row[0]));
				return databases;
			}
		}
	}

	public abstract class SmoObject
	{
		public string Name { get; internal set; }
		public int ID { get; internal set; }
		public bool IsSystemObject { get; internal set; }
	}

	/// <summary>
	/// Objects in name order, found by ID.
	/// </summary>
	public class SmoCollection<T> : IEnumerable where T : SmoObject
	{
		protected List<T> items = new List<T>();

		internal void Append(T item)
		{
			items.Add(item);
		}

		public T ItemById(int id)
		{
			return items.Find(delegate(T item) { return item.ID == id; });
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}

	public class Database : SmoObject
	{
		private ServerConnection connection;

		internal Database(ServerConnection connection, string name)
		{
			this.connection = connection;
			Name = name;
			ID = connection.IdOf(name);
			IsSystemObject = Array.IndexOf(new string[] { "information_schema", "mysql", "performance_schema", "sys" }, name) != -1;
		}

		/// <summary>
		/// The properties are read when the database is listed, so nothing is left to load.
		/// </summary>
		public void Initialize()
		{
		}

		public SmoCollection<Table> Tables
		{
			get
			{
				SmoCollection<Table> tables = new SmoCollection<Table>();
				foreach (object[] row in connection.Query(
					"select table_name, table_type from information_schema.tables where table_schema=@p0 order by table_name", Name))
				{
					Table table = new Table(connection, Name, (string)row[0]);
					table.IsSystemObject = IsSystemObject || (string)row[1] == "SYSTEM VIEW";
					tables.Append(table);
				}
				return tables;
			}
		}

		public StoredProcedureCollection StoredProcedures
		{
			get
			{
				StoredProcedureCollection procedures = new StoredProcedureCollection(connection, Name);
				foreach (object[] row in connection.Query(
					"select routine_name from information_schema.routines where routine_schema=@p0 and routine_type='PROCEDURE' order by routine_name", Name))
				{
					StoredProcedure procedure = new StoredProcedure(connection, Name, (string)row[0]);
					procedure.IsSystemObject = IsSystemObject;
					procedures.Append(procedure);
				}
				return procedures;
			}
		}
	}

	public class Table : SmoObject
	{
		private ServerConnection connection;
		private string database;

		internal Table(ServerConnection connection, string database, string name)
		{
			this.connection = connection;
			this.database = database;
			Name = name;
			ID = connection.IdOf(database + "/table/" + name);
		}

		/// <summary>
		/// The columns in the table's order.
		/// </summary>
		public SmoCollection<Column> Columns
		{
			get
			{
				SmoCollection<Column> columns = new SmoCollection<Column>();
				foreach (object[] row in connection.Query(
					"select column_name, data_type, character_maximum_length, numeric_precision, extra, column_key " +
					"from information_schema.columns where table_schema=@p0 and table_name=@p1 order by ordinal_position", database, Name))
				{
					Column column = new Column();
					column.Name = (string)row[0];
					column.DataType = new DataType((string)row[1],
						row[2] != DBNull.Value ? Convert.ToInt32(row[2]) : row[3] != DBNull.Value ? Convert.ToInt32(row[3]) : 0);
					column.Identity = ((string)row[4]).Contains("auto_increment");
					column.InPrimaryKey = (string)row[5] == "PRI";
					columns.Append(column);
				}
				return columns;
			}
		}
	}

	public class Column : SmoObject
	{
		public DataType DataType { get; internal set; }
		public bool Identity { get; internal set; }
		public bool InPrimaryKey { get; internal set; }
	}

	public class DataType
	{
		internal DataType(string name, int maximumLength)
		{
			Name = name;
			MaximumLength = maximumLength;
		}

		public string Name { get; private set; }
		/// <summary>
		/// The character length, else the numeric precision, else 0.
		/// </summary>
		public int MaximumLength { get; private set; }
	}

	public class StoredProcedureCollection : SmoCollection<StoredProcedure>
	{
		private ServerConnection connection;
		private string database;

		internal StoredProcedureCollection(ServerConnection connection, string database)
		{
			this.connection = connection;
			this.database = database;
		}

		/// <summary>
		/// Creates on the server the procedure that the text describes.
		/// </summary>
		public void Add(StoredProcedure procedure)
		{
			connection.Execute(StoredProcedure.ToMariaDb("create procedure", database, null, procedure.TextBody));
		}
	}

	public class StoredProcedure : SmoObject
	{
		private static readonly Regex SqlServerForm = new Regex(
			@"^\s*create\s+proc(?:edure)?\s+([^\s(]+)(.*?)^[ \t]*AS[ \t]*\r?\n(.*)$",
			RegexOptions.Singleline | RegexOptions.Multiline | RegexOptions.IgnoreCase);
		private static readonly Regex SqlServerParameter = new Regex(@"@(\w+)\s+(\w+(?:\s*\([^)]*\))?)");
		private static readonly Regex GoLine = new Regex(@"\n[ \t]*GO\s*$", RegexOptions.IgnoreCase);
		// MariaDB's own widths, which SQL Server's int types and bit do not take.
		private static readonly Regex DefaultWidth = new Regex(@"^(\w*int)\(\d+\)|^(bit)\(1\)$");

		private ServerConnection connection;
		private string database;
		private string textBody;

		public StoredProcedure()
		{
		}

		internal StoredProcedure(ServerConnection connection, string database, string name)
		{
			this.connection = connection;
			this.database = database;
			Name = name;
			ID = connection.IdOf(database + "/procedure/" + name);
		}

		/// <summary>
		/// The procedure in SQL Server's form: "create procedure NAME", the "@name type"
		/// parameters with their declared types, a line "AS" and the body, where a parameter
		/// saved by Add or Alter as `@name` reads @name again.
		/// </summary>
		public string TextBody
		{
			get
			{
				if (textBody == null && connection != null)
				{
					StringBuilder text = new StringBuilder("create procedure " + Name + "\n");
					// MariaDB gives the body only to the procedure's definer; others get NULL, read as "".
					string body = Convert.ToString(connection.Query(
						"select routine_definition from information_schema.routines where routine_schema=@p0 and routine_name=@p1 and routine_type='PROCEDURE'",
						database, Name)[0][0]);
					List<object[]> parameters = connection.Query(
						"select parameter_name, dtd_identifier from information_schema.parameters " +
						"where specific_schema=@p0 and specific_name=@p1 and ordinal_position>0 order by ordinal_position", database, Name);
					for (int i = 0; i < parameters.Count; i++)
					{
						string name = (string)parameters[i][0];
						if (name.StartsWith("@"))
							body = body.Replace("`" + name + "`", name);
						else
							name = "@" + name;
						text.Append(name + " " + DefaultWidth.Replace((string)parameters[i][1], "$1$2") +
							(i < parameters.Count - 1 ? ",\n" : "\n"));
					}
					text.Append("AS\n");
					text.Append(body);
					textBody = text.ToString();
				}
				return textBody;
			}
			set { textBody = value; }
		}

		/// <summary>
		/// Replaces this procedure on the server with its TextBody.
		/// </summary>
		public void Alter()
		{
			connection.Execute(ToMariaDb("create or replace procedure", database, Name, TextBody));
		}

		/// <summary>
		/// MariaDB's "CREATE PROCEDURE NAME(IN name type, ...) body" for a text in SQL Server's form,
		/// its GO line dropped. The name in the text is used when none is given. A parameter that
		/// the body names as @name, which MariaDB would read as a session variable, is declared and
		/// used as the identifier `@name`.
		/// </summary>
		internal static string ToMariaDb(string create, string database, string name, string text)
		{
			Match form = SqlServerForm.Match(text ?? "");
			if (!form.Success)
				throw new ArgumentException("The text is not a procedure of the form \"create procedure NAME ... AS ...\".");
			string body = GoLine.Replace(form.Groups[3].Value.TrimEnd(), "");
			List<string> parameters = new List<string>();
			foreach (Match parameter in SqlServerParameter.Matches(form.Groups[2].Value))
			{
				string parameterName = parameter.Groups[1].Value;
				Regex use = new Regex(@"(?<![`@\w])@" + parameterName + @"\b", RegexOptions.IgnoreCase);
				if (use.IsMatch(body))
				{
					parameterName = "@" + parameterName;
					body = use.Replace(body, "`" + parameterName + "`");
				}
				parameters.Add("IN `" + parameterName + "` " + parameter.Groups[2].Value);
			}
			return create + " `" + database + "`.`" + (name ?? form.Groups[1].Value) + "`(" +
				string.Join(", ", parameters.ToArray()) + ")\n" + body;
		}
	}
}
