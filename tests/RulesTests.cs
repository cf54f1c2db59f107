/*
 * Checks ProcedureManager and Utility directly, with no form and no server: parsing a procedure's
 * text into name, parameters and statement type; generating procedures from a list of columns;
 * generating a data method from parsed text; and Utility's mappings from a database type to
 * SqlDbType, C# type, size, form control and designer code. The column generators read a check-box
 * ListView whose items carry an Attribute in their Tag, which WithColumns builds.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SQLAndCSharp.Source.App.Classes;
using Xunit;

namespace SQLAndCSharp.Tests
{
	/// <summary>
	/// The rules that the generated code rests on: parsing a procedure, the generators' handling of
	/// identity and key columns, and Utility's type mappings and designer code.
	/// </summary>
	public class RulesTests
	{
		[Theory]
		[InlineData("create procedure p\n@a int,\n@b varchar(50)\nAS\nupdate t set x=@a", "p", "@a int |@b varchar 50", "update")]
		[InlineData("create procedure p @a int = 5, @b int AS delete from t", "p", "@a int |@b int ", "delete")]
		[InlineData("create proc p @a int=5 @b char(2) AS insert into t values(@a,@b)", "p", "@a int |@b char 2", "insert")]
		[InlineData("create procedure p\nAS\nbegin select 1 end", "p", "", "unknown")]
		public void GetInfoReadsTheNameParametersAndType(string text, string name, string parameters, string type)
		{
			ProcedureManager manager = new ProcedureManager();
			manager.procedureText = text;
			manager.getInfo();
			Assert.Equal(name, manager.procedureName);
			Assert.Equal(parameters, string.Join("|", manager.ParameterCollection.Cast<object>()
				.Select(p => App.Field<string>(p, "Name") + " " + App.Field<string>(p, "Type") + " " + App.Field<string>(p, "Size"))));
			// update, delete and insert bodies give that type, while the begin/select body gives
			// "unknown".
			Assert.Equal(type, manager.procedureType);
		}

		/// <summary>
		/// There is no using System here, so Attribute is the app's column class; each item is
		/// named after the column, keeps it in Tag, and is checked so the generators include it.
		/// </summary>
		private static ProcedureManager WithColumns(params Attribute[] columns)
		{
			ListView list = new ListView();
			list.CheckBoxes = true;
			foreach (Attribute column in columns)
			{
				ListViewItem item = new ListViewItem(column.name);
				item.Tag = column;
				list.Items.Add(item);
				item.Checked = true;
			}
			ProcedureManager manager = new ProcedureManager();
			manager.clb = list;
			return manager;
		}

		[Fact]
		public void GeneratorsLeaveIdentityOutOfInsertAndSetAndUseTheKeysInWhere()
		{
			// Going by the expected texts, the fourth argument marks the identity column and the
			// fifth a key: id is both, code only a key, qty neither.
			ProcedureManager manager = WithColumns(
				new Attribute("id", "int", "10", true, true),
				new Attribute("code", "varchar", "10", false, true),
				new Attribute("qty", "int", "10", false, false));
			manager.generateInsertProcedure("item");
			Assert.Equal("create procedure sp_item_insert\n@code\t\tvarchar(10),\n@qty\t\tint\nAS\ninsert into\nitem(code,qty)\nvalues(@code,@qty)\nGO",
				manager.insertProcedureText);
			// Update takes every column as a parameter but sets only the non-identity ones, and
			// its where clause joins the keys with " and ".
			manager.generateUpdateProcedure("item");
			Assert.Equal("create procedure sp_item_update\n@id\t\tint,\n@code\t\tvarchar(10),\n@qty\t\tint\nAS\nupdate item\nset\n" +
				"code=@code,qty=@qty\nwhere\nid=@id and code=@code\nGO", manager.updateProcedureText);
			manager.generateDeleteProcedure("item");
			Assert.Equal("create procedure sp_item_delete\n@id\t\tint,\n@code\t\tvarchar(10)\nAS\ndelete from item\nwhere\nid=@id and code=@code\nGO",
				manager.deleteProcedureText);
			manager.generateSearchProcedure("item");
			Assert.Equal("create procedure sp_item_search\n@id\t\tint,\n@code\t\tvarchar(10)\nAS\nselect * from item\nwhere\nid=@id and code=@code\nGO",
				manager.searchProcedureText);
		}

		[Fact]
		public void GeneratedMethodsNameTheirTypeAndSizeOnlyWhereGiven()
		{
			ProcedureManager manager = new ProcedureManager();
			manager.procedureText = "create procedure sp_item_update\n@id\t\tint,\n@code\t\tvarchar(10)\nAS\nupdate item";
			// The text is parsed first, because generateCode works from the name and parameters
			// that getInfo reads.
			manager.getInfo();
			manager.generateCode("item", false);
			Assert.Contains("public void updateData()", manager.code);
			Assert.Contains("new SqlCommand(\"sp_item_update\",con);", manager.code);
			Assert.Contains("new SqlParameter(\"@id\",SqlDbType.Int),\n\t\t\t\t\tnew SqlParameter(\"@code\",SqlDbType.VarChar,10)\n", manager.code);
			// The loop bound is the parameter count, 2 here.
			Assert.Contains("for(int i=0;i<2;i++)", manager.code);
			Assert.Contains("try\n\t\t\t{\n\t\t\t\tcmd.ExecuteNonQuery();\n\t\t\t}\n\t\t\tfinally\n\t\t\t{\n\t\t\t\tcon.Close();", manager.code);
			// An update procedure yields a void method that runs ExecuteNonQuery and returns no
			// table.
			Assert.DoesNotContain("return dt;", manager.code);
		}

		[Theory]
		[InlineData("bigint", "BigInt", "long", false)]
		[InlineData("varchar", "VarChar", "string", true)]
		[InlineData("datetime", "DateTime", "DateTime", false)]
		[InlineData("bit", "Bit", "bool", false)]
		[InlineData("real", "Real", "float", false)]
		[InlineData("geometry", "VarChar", "string", true)]
		public void TypesMapToSqlDbTypeCSharpAndSize(string type, string sqlName, string cSharpName, bool sizeable)
		{
			Assert.Equal(sqlName, Utility.getSqlName(type));
			Assert.Equal(cSharpName, Utility.getCSharpName(type));
			Assert.Equal(sizeable, Utility.isSizeAble(type));
		}

		/// <summary>
		/// Key columns are read from a combo box through Convert; a non-key bit is read from a
		/// CheckBox, a datetime from a DateTimePicker whether or not it is a key. The control name
		/// capitalises the first letter and lowers the rest, so orderID becomes cboOrderid.
		/// </summary>
		[Theory]
		[InlineData("datetime", "born", true, "this.dtpBorn.Value")]
		[InlineData("int", "orderID", true, "Convert.ToInt32(this.cboOrderid.Text)")]
		[InlineData("bit", "active", true, "Convert.ToBoolean(this.cboActive.Text)")]
		[InlineData("bit", "active", false, "this.chkActive.Checked")]
		[InlineData("float", "price", false, "Convert.ToDouble(this.txtPrice.Text)")]
		[InlineData("varchar", "name", false, "this.txtName.Text")]
		public void FormValuesAreReadFromTheControlOfTheirType(string type, string column, bool key, string expression)
		{
			Assert.Equal(expression, Utility.getConversionType(type, column, key));
		}

		[Fact]
		public void DesignerCodePlacesTheControlBesideItsLabel()
		{
			// The label sits at the given point and the control 90 pixels to its right on the same
			// line: x 10 gives 100.
			string text = Utility.generateDesignerCode("string", "Name", new Point(10, 30), 4);
			Assert.Contains("this.lblName.Location = new System.Drawing.Point(10, 30);", text);
			Assert.Contains("this.lblName.Text = \"Name\";", text);
			Assert.Contains("this.txtName.Location = new System.Drawing.Point(100, 30);", text);
			Assert.Contains("this.txtName.TabIndex = 4;", text);
			Assert.Contains("this.txtName.Text = \"\";", text);

			// Each type string chooses the prefix: "ComboBox" gives cbo, "DateTime" dtp, "bool"
			// chk and "string" txt; only the text box is given an empty Text.
			string key = Utility.generateDesignerCode("ComboBox", "Id", new Point(0, 0), 2);
			Assert.Contains("this.cboId.Name = \"cboId\";", key);
			Assert.DoesNotContain(".Text = \"\"", key);
			Assert.Contains("this.dtpBorn.Name", Utility.generateDesignerCode("DateTime", "Born", new Point(0, 0), 2));
			Assert.Contains("this.chkActive.Name", Utility.generateDesignerCode("bool", "Active", new Point(0, 0), 2));
		}
	}
}
