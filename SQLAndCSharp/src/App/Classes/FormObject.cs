using System;

namespace SQLAndCSharp.Source.App.Classes
{
	/// <summary>
	/// One control of the generated form: the column's name, its C# type (or "ComboBox" for a key)
	/// and whether it is a primary key.
	/// </summary>
	public class FormObject
	{
		public string Name;
		public string DataType;
		public bool isPrimaryKey;

		public FormObject(string name, string dataType, bool isPrimaryKey)
		{
			this.Name = name;
			this.DataType = dataType;
			this.isPrimaryKey = isPrimaryKey;
		}
	}
}
