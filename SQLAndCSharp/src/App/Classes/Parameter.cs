namespace SQLAndCSharp.Source.App.Classes
{
	using System;

	/// <summary>
	/// Summary description for Parameter.
	/// </summary>
	class Parameter
	{
		public String Name, Type, Size;
		/// <summary>
		/// Stores the arguments as given; null or empty strings are accepted unchecked.
		/// </summary>
		public Parameter(String name, String type, String size)
		{
			Name = name;
			Type = type;
			Size = size;
		}
	}
}
