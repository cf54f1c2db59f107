using System;
using System.Drawing;


namespace SQLAndCSharp.Source.App.Classes 
{
	/// <summary>
	/// Static helpers that turn SQL column type names into C# types and emit code fragments for the
	/// generated data-entry form.
	/// </summary>
	public class Utility
	{
		public Utility()
		{
		}

        /// <summary>
        /// this function returns the word in the current cursor
        /// </summary>
        /// <param name="txt">current text</param>
        /// <param name="i">current position of the caret</param>
        /// <param name="j">receives the end position of the word</param>
        /// <returns>returns the name of the word</returns>
        public static string getWord(string txt, int i, ref int j)
        {
            string word = "";
            // Out-of-range positions return null and leave j untouched; i is only advanced
            // locally.
            if (i >= 0 && i < txt.Length)
            {
                // Leading whitespace is skipped. For "select  name from" with i = 6, i moves to 8,
                // j becomes 12 and "name" is returned.
                for (; i < txt.Length && char.IsWhiteSpace(txt, i); i++) ;
                // Stepping back keeps Substring and IndexOf inside the string when only whitespace
                // follows the caret.
                if (i == txt.Length) i--;
                // Only a plain space ends a word, so tabs, newlines, commas and parentheses must
                // be turned into spaces first, e.g. by addSpaces.
                j = txt.IndexOf(" ", i);
                if (j == -1) j = txt.Length;
                if (i <= j)
                    word = txt.Substring(i, j - i);
                else
                    word = null;
            }
            // A caret sitting on a space gives j == i and an empty word, which is reported as
            // null.
            if (word == "") word = null;

            return word != null ? word.Trim() : null;
        }

        /// <summary>
        /// This function replaces new lines, tabs, commas and parentheses with white spaces
        /// </summary>
        /// <param name="txt">current text</param>
        /// <returns>returns a string after replacing these characters with white spaces</returns>
        public static string addSpaces(string txt)
        {
            // Every replacement swaps one character for one, so the length and any caret positions
            // into the text stay valid.
            txt = txt.Replace("\n", " ");
            txt = txt.Replace(",", " ");
            txt = txt.Replace("(", " ");
            txt = txt.Replace(")", " ");
            txt = txt.Replace("\t", " ");
            return txt;
        }

        /// <summary>
        /// this function makes a unified data type to be used in form design
        /// </summary>
        /// <param name="datatype">current data type</param>
        /// <returns>returns a unified data type</returns>
        public static string getSqlName(string datatype)
        {
            // Matching is exact and case-sensitive; anything unmatched, including null or
            // "VARCHAR", becomes "VarChar".
            if (datatype == "bigint")
                datatype = "BigInt";
            else if (datatype == "uniqueidentifier")
                datatype = "UniqueIdentifier";
            else if (datatype == "varbinary")
                datatype = "VarBinary";
            else if (datatype == "varchar")
                datatype = "VarChar";
            else if (datatype == "varient")
                datatype = "Varient";
            else if (datatype == "tinyint")
                datatype = "TinyInt";
            else if (datatype == "timestamp")
                datatype = "TimeStamp";
            else if (datatype == "text")
                datatype = "Text";
            else if (datatype == "smallmoney")
                datatype = "SmallMoney";
            else if (datatype == "smallint")
                datatype = "SmallInt";
            else if (datatype == "smalldatetime")
                datatype = "SmallDateTime";
            else if (datatype == "real")
                datatype = "Real";
            else if (datatype == "nvarchar")
                datatype = "NVarChar";
            else if (datatype == "ntext")
                datatype = "NText";
            else if (datatype == "nchar")
                datatype = "NChar";
            else if (datatype == "money")
                datatype = "Money";
            else if (datatype == "int")
                datatype = "Int";
            else if (datatype == "image")
                datatype = "Image";
            else if (datatype == "float")
                datatype = "Float";
            else if (datatype == "decimal")
                datatype = "Decimal";
            else if (datatype == "datetime")
                datatype = "DateTime";
            else if (datatype == "char")
                datatype = "Char";
            else if (datatype == "bit")
                datatype = "Bit";
            else if (datatype == "binary")
                datatype = "Binary";
            else
                datatype = "VarChar"; // if nothing is matched assign the data type to default value
            return datatype;
        }

        /// <summary>
        /// This function checks if this datatype is a sizeable
        /// </summary>
        /// <param name="datatype">current data type</param>
        /// <returns>true if this datatype is a sizeable</returns>
        public static bool isSizeAble(string datatype)
        {
            // Only the listed names are fixed-size; every other name, including unknown ones and
            // differently cased ones, counts as sizeable.
            if (datatype == "bigint")
                return false;
            else if (datatype == "uniqueidentifier")
                return false;
            else if (datatype == "tinyint")
                return false;
            else if (datatype == "timestamp")
                return false;
            else if (datatype == "smallmoney")
                return false;
            else if (datatype == "smallint")
                return false;
            else if (datatype == "smalldatetime")
                return false;
            else if (datatype == "real")
                return false;
            else if (datatype == "money")
                return false;
            else if (datatype == "int")
                return false;
            else if (datatype == "image")
                return false;
            else if (datatype == "float")
                return false;
            else if (datatype == "decimal")
                return false;
            else if (datatype == "datetime")
                return false;
            else if (datatype == "bit")
                return false;
            else
                return true;
        }

        /// <summary>
        /// This function converts SQL data type to CSharp data type
        /// </summary>
        /// <param name="datatype">current sql data type</param>
        /// <returns>returns a C# data type</returns>
        public static string getCSharpName(string datatype)
        {
            // Produces only "long", "int", "DateTime", "double", "float", "decimal", "bool" or
            // "string", and getConversionType and generateDesignerCode branch on exactly these
            // strings. Unknown names map to "string".
            if (datatype == "bigint")
                datatype = "long";
            else if (datatype == "uniqueidentifier")
                datatype = "string";
            else if (datatype == "varbinary")
                datatype = "string";
            else if (datatype == "varchar")
                datatype = "string";
            else if (datatype == "varient")
                datatype = "string";
            else if (datatype == "tinyint")
                datatype = "int";
            else if (datatype == "timestamp")
                datatype = "DateTime";
            else if (datatype == "text")
                datatype = "string";
            else if (datatype == "smallmoney")
                datatype = "string";
            else if (datatype == "smallint")
                datatype = "int";
            else if (datatype == "smalldatetime")
                datatype = "DateTime";
            else if (datatype == "real")
                datatype = "float";
            else if (datatype == "nvarchar")
                datatype = "string";
            else if (datatype == "ntext")
                datatype = "string";
            else if (datatype == "nchar")
                datatype = "string";
            else if (datatype == "money")
                datatype = "string";
            else if (datatype == "int")
                datatype = "int";
            else if (datatype == "image")
                datatype = "string";
            else if (datatype == "float")
                datatype = "double";
            else if (datatype == "decimal")
                datatype = "decimal";
            else if (datatype == "datetime")
                datatype = "DateTime";
            else if (datatype == "char")
                datatype = "string";
            else if (datatype == "bit")
                datatype = "bool";
            else if (datatype == "binary")
                datatype = "string";
            else
                datatype = "string"; // default value
            return datatype;
        }


        /// <summary>
        /// This function makes the first letter of a variable capital
        /// </summary>
        /// <param name="str">current string</param>
        /// <returns>returns a string with first letter in capital</returns>
        public static string makeFirstLetterCapital(string str)
        {
            string temp;
            // An empty string throws here and null throws as well, so callers must pass a name of
            // at least one character.
            temp = str.Substring(0, 1);
            str = str.Remove(0, 1);
            // The rest is lowered, so "OrderID" becomes "Orderid", and control names built from it
            // follow that casing.
            str = str.ToLower();
            temp = temp.ToUpper();
            str = str.Insert(0, temp);
            return str;
        }

        /// <summary>
        /// This function gets the correct way to fill a control with the corresponding value in a datatable table,
        /// if the control is a text box, its value is retreived from table view if not it comes from the user himself
        /// (comboBox, checkBox, datePicker)
        /// </summary>
        /// <param name="sqlDataType">current control data type</param>
        /// <param name="Value">data type column name</param>
        /// <param name="PrimaryKey">first field in table record</param>
        public static string getConversionType(string sqlDataType, string Value, bool PrimaryKey)
        {
            // Returns a C# expression as text that reads the field's value from its form control,
            // converted to the column's C# type.
            string type = getCSharpName(sqlDataType);
            // DateTime is tested before the key flag, so a DateTime primary key is still read from
            // a date picker, not a combo box.
            if (type == "DateTime")// no need for any thing from the dataTable table/datagridView
            {
                return "this.dtp" + makeFirstLetterCapital(Value) + ".Value";
            }
            else
            {
                if (PrimaryKey)
                {
                    // Key values come from a combo box's Text, so even a bool key is parsed with
                    // Convert.ToBoolean instead of read from a check box.
                    Value = "this.cbo" + makeFirstLetterCapital(Value) + ".Text";
                    if(type == "int") return "Convert.ToInt32(" + Value + ")";
                    else if (type == "long") return "Convert.ToInt64(" + Value + ")";
                    else if (type == "double") return "Convert.ToDouble(" + Value + ")";
                    else if (type == "float") return "Convert.ToSingle(" + Value + ")";
                    else if (type == "decimal") return "Convert.ToDecimal(" + Value + ")";
                    else if (type == "bool") return "Convert.ToBoolean(" + Value + ")";

                    else return Value;
                }
                else
                {
                    // For ("int", "orderID", false) the result is
                    // "Convert.ToInt32(this.txtOrderid.Text)".
                    if (type == "int")
                    {
                        Value = "this.txt" + makeFirstLetterCapital(Value) + ".Text";
                        return "Convert.ToInt32(" + Value + ")";
                    }
                    else if (type == "long")
                    {
                        Value = "this.txt" + makeFirstLetterCapital(Value) + ".Text";
                        return "Convert.ToInt64(" + Value + ")";
                    }
                    else if (type == "double")
                    {
                        Value = "this.txt" + makeFirstLetterCapital(Value) + ".Text";
                        return "Convert.ToDouble(" + Value + ")";
                    }
                    else if (type == "float")
                    {
                        Value = "this.txt" + makeFirstLetterCapital(Value) + ".Text";
                        return "Convert.ToSingle(" + Value + ")";
                    }
                    else if (type == "decimal")
                    {
                        Value = "this.txt" + makeFirstLetterCapital(Value) + ".Text";
                        return "Convert.ToDecimal(" + Value + ")";
                    }
                    else if (type == "bool") 
                    {
                        // Check boxes already hold a bool, so no conversion is emitted.
                        return "this.chk" + makeFirstLetterCapital(Value) + ".Checked";
                    }
                    else 
                    {
                        Value = "this.txt" + makeFirstLetterCapital(Value) + ".Text";
                        return Value;
                    }
                }
            }
        }

        /// <summary>
        /// This function generates a tect box with its label at a specific location in a designer
        /// </summary>
        /// <param name="type">data type to be for this control</param>
        /// <param name="name">control nama</param>
        /// <param name="DrawingPoint">drawing point in window</param>
        /// <param name="tabIndex">specific tab index</param>
        public static string generateDesignerCode(string type, string name, Point DrawingPoint, int tabIndex)
        {
            string txt = "";
            // The unprefixed name is kept for the label's caption.
            string original = name;
            string lbl = "lbl" + name;
            // The prefixes must match the ones getConversionType puts in front of the same column
            // name, or the emitted expressions will name controls that do not exist.
            if (type == "bool")
                name = name.Insert(0, "chk");
            else if (type == "ComboBox")
                name = name.Insert(0, "cbo");
            else if (type == "DateTime")
                name = name.Insert(0, "dtp");
            else 
                name = name.Insert(0, "txt");

            txt += "\t\t\t// \n";
            txt += "\t\t\t// " + lbl + "\n";
            txt += "\t\t\t// \n";
            // The label sits at DrawingPoint and the input control 90 px to its right; with an 88
            // px label this leaves a 2 px gap. For (10, 30) the control lands at (100, 30).
            txt += "\t\t\tthis." + lbl + ".Location = new System.Drawing.Point(" + DrawingPoint.X + ", " + DrawingPoint.Y + ");\n";
            txt += "\t\t\tthis." + lbl + ".Name = \"" + lbl + "\";\n";
            txt += "\t\t\tthis." + lbl + ".Size = new System.Drawing.Size(88, 20);\n";
            // Labels all get tab index 0; only the input control uses tabIndex.
            txt += "\t\t\tthis." + lbl + ".TabIndex = 0;\n";
            txt += "\t\t\tthis." + lbl + ".Text = \"" + makeFirstLetterCapital(original) + "\";\n";

            txt += "\t\t\t// \n";
            txt += "\t\t\t// " + name + "\n";
            txt += "\t\t\t// \n";
            txt += "\t\t\tthis." + name + ".Location = new System.Drawing.Point(" + (DrawingPoint.X + 90) + ", " + DrawingPoint.Y + "); \n";
            txt += "\t\t\tthis." + name + ".Name = \"" + name + "\";\n";
            txt += "\t\t\tthis." + name + ".Size = new System.Drawing.Size(88, 20);\n";
            txt += "\t\t\tthis." + name + ".TabIndex = " + tabIndex + ";\n";
            // Only text boxes get an empty Text; check boxes, combo boxes and date pickers keep
            // their defaults.
            if (type != "DateTime" && type != "bool" && type != "ComboBox")
                txt += "\t\t\tthis." + name + ".Text = \"\";\n";          
            return txt;
        }
	}
}
