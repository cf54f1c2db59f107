/*
 * Connects, selects a table or a procedure in the explorer, and checks the text that each
 * generator writes into the editors of the three tab groups, along with the tabs' selection and
 * titles. A table gives five procedures, data methods, a class, click handlers and a form; a
 * procedure gives its own text, a method built from its parameters and the code that calls it. The
 * column list is edited by unchecking an item and then raising the mouse-up event, because the
 * tests drive the rebuild through that event.
 */
using System;
using System.Windows.Forms;
using SQLAndCSharp.Source.App.Classes;
using Xunit;

namespace SQLAndCSharp.Tests
{
	/// <summary>
	/// Code generation from a table and from a procedure, through the explorer's events.
	/// </summary>
	public class GenerationTests
	{
		/// <summary>
		/// Rebuilt before every test, so each generation sees the same customer table and the same
		/// procedures.
		/// </summary>
		public GenerationTests()
		{
			TestDatabase.Make();
		}

		/// <summary>
		/// A table's columns, checked with the key marked, and its five procedures, data methods,
		/// class, click handlers and form.
		/// </summary>
		[Fact]
		public void SelectingATableWritesItsProceduresClassAndForm()
		{
			App.Run(delegate
			{
				// Connects and selects the node at this path, which fills the column list and
				// every editor.
				App.StartAndSelect(TestDatabase.Name, "Tables", "customer");
				ListView columns = MainClass.DBExplorer.DATABaseExplorer.clstAttributes;
				// Every column starts checked.
				Assert.Equal(4, columns.CheckedItems.Count);
				Assert.Equal("id", columns.Items[0].Text);
				// The identity key shows its size and the AutoNumber mark in the second column.
				Assert.Equal("int(10):AutoNumber", columns.Items[0].SubItems[1].Text);
				// The key column's image index (11) differs from the next column's (10).
				Assert.Equal(11, columns.Items[0].ImageIndex);
				Assert.Equal(10, columns.Items[1].ImageIndex);

				// Select names the checked columns in table order; search takes only the key as a
				// parameter.
				Assert.Equal("create procedure sp_customer_select\nAS\nselect id,name,born,active from customer\nGO",
					MainClass.TWM.Pselect.txtEditingArea.Text);
				Assert.Equal("create procedure sp_customer_search\n@id\t\tint\nAS\nselect * from customer\nwhere\nid=@id\nGO",
					MainClass.TWM.Psearch.txtEditingArea.Text);
				// Insert leaves out id, the AutoNumber column, and gives one tab-separated
				// parameter per remaining column.
				Assert.Equal("create procedure sp_customer_insert\n@name\t\tvarchar(50),\n@born\t\tdatetime,\n@active\t\tbit\nAS\n" +
					"insert into\ncustomer(name,born,active)\nvalues(@name,@born,@active)\nGO", MainClass.TWM.Pinsert.txtEditingArea.Text);
				// Update and delete both begin with the key as their first parameter.
				Assert.StartsWith("create procedure sp_customer_update\n@id\t\tint,\n", MainClass.TWM.Pupdate.txtEditingArea.Text);
				Assert.StartsWith("create procedure sp_customer_delete\n@id\t\tint\nAS\ndelete from customer", MainClass.TWM.Pdelete.txtEditingArea.Text);

				Assert.Contains("public DataTable selectData()", MainClass.TWM.Fselect.txtEditingArea.Text);
				// The fill runs inside try/finally, so the generated code closes the connection
				// even when the fill throws.
				Assert.Contains("try\n\t\t\t{\n\t\t\t\tda.Fill(this.dt);\n\t\t\t}\n\t\t\tfinally\n\t\t\t{\n\t\t\t\tcon.Close();", MainClass.TWM.Fselect.txtEditingArea.Text);
				Assert.Contains("public DataTable searchData()", MainClass.TWM.Fsearch.txtEditingArea.Text);
				Assert.Contains("new SqlCommand(\"sp_customer_insert\",con)", MainClass.TWM.Finsert.txtEditingArea.Text);
				// Sizeable types carry their size as the third SqlParameter argument.
				Assert.Contains("new SqlParameter(\"@name\",SqlDbType.VarChar,50)", MainClass.TWM.Finsert.txtEditingArea.Text);
				Assert.Contains("public void deleteData()", MainClass.TWM.Fdelete.txtEditingArea.Text);
				// The class is named after the table with its first letter capitalised.
				Assert.Contains("\tclass Customer\n", MainClass.TWM.ClassCode.txtEditingArea.Text);
				Assert.Contains("public void updateData()", MainClass.TWM.ClassCode.txtEditingArea.Text);

				Assert.Contains("private void btnSearch_Click", MainClass.TWM.FCsearch.txtEditingArea.Text);
				// Properties are the column names in capitals; non-key text columns are read from
				// a text box.
				Assert.Contains("objCustomer.NAME=this.txtName.Text;", MainClass.TWM.FCinsert.txtEditingArea.Text);
				// The key is read from a combo box and converted to int.
				Assert.Contains("objCustomer.ID=Convert.ToInt32(this.cboId.Text);", MainClass.TWM.FCdelete.txtEditingArea.Text);
				string form = MainClass.TWM.SPFCInstructions.txtEditingArea.Text;
				Assert.Contains("class frmCustomer : System.Windows.Forms.Form", form);
				// born (datetime) gets a DateTimePicker and active (bit) a CheckBox.
				Assert.Contains("private System.Windows.Forms.DateTimePicker\tdtpBorn;", form);
				Assert.Contains("private System.Windows.Forms.CheckBox\tchkActive;", form);
				Assert.Contains("private void btnUpdate_Click", form);

				// After a table is picked, the first procedure page, the class page and the form
				// page are the selected ones.
				Assert.True(MainClass.TWM.TLProcedure.TabPages[0].Selected);
				Assert.True(MainClass.TWM.TLFunction.TabPages[5].Selected);
				Assert.Equal("Class For customer", MainClass.TWM.TLFunction.TabPages[5].Title);
				Assert.True(MainClass.TWM.TLFunctionCall.TabPages[6].Selected);
				Assert.Equal("Form Code For customer", MainClass.TWM.TLFunctionCall.TabPages[6].Title);
				App.Exit();
			});
		}

		/// <summary>
		/// Unchecking a column and releasing the mouse rebuilds all the output without it;
		/// checking it again brings it back.
		/// </summary>
		[Fact]
		public void UncheckingAColumnRebuildsTheOutputWithoutIt()
		{
			App.Run(delegate
			{
				App.StartAndSelect(TestDatabase.Name, "Tables", "customer");
				ListView columns = MainClass.DBExplorer.DATABaseExplorer.clstAttributes;
				MouseEventArgs release = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
				// Item 2 is born; the output changes only once the mouse-up is raised.
				columns.Items[2].Checked = false;
				App.Raise(columns, "OnMouseUp", release);
				Assert.Equal("create procedure sp_customer_select\nAS\nselect id,name,active from customer\nGO",
					MainClass.TWM.Pselect.txtEditingArea.Text);
				// The check ignores case because born appears as born, Born and dtpBorn in the
				// different outputs.
				foreach (var editor in new[] { MainClass.TWM.Pinsert, MainClass.TWM.Pupdate, MainClass.TWM.Finsert,
					MainClass.TWM.ClassCode, MainClass.TWM.FCinsert, MainClass.TWM.SPFCInstructions })
					Assert.DoesNotContain("born", editor.txtEditingArea.Text, StringComparison.OrdinalIgnoreCase);

				// Checking it again and releasing restores born in both the procedure and the
				// form.
				columns.Items[2].Checked = true;
				App.Raise(columns, "OnMouseUp", release);
				Assert.Contains("select id,name,born,active from customer", MainClass.TWM.Pselect.txtEditingArea.Text);
				Assert.Contains("dtpBorn", MainClass.TWM.SPFCInstructions.txtEditingArea.Text);
				App.Exit();
			});
		}

		/// <summary>
		/// A procedure's text, and the method, click handler and form-load code built from its
		/// parameters; one without parameters gives a method without any.
		/// </summary>
		[Fact]
		public void SelectingAProcedureWritesItsMethodAndCalls()
		{
			App.Run(delegate
			{
				App.StartAndSelect(TestDatabase.Name, "Procedures", "findcustomer");
				// The procedure is shown as parsed: name, parameters with @, AS and the body,
				// without a trailing GO.
				Assert.Equal("create procedure findcustomer\n@id int,\n@name varchar(50)\nAS\nselect * from customer where customer.id=id",
					MainClass.TWM.SPOpen.txtEditingArea.Text);
				string method = MainClass.TWM.SPFOpen.txtEditingArea.Text;
				Assert.Contains("public DataTable searchData()", method);
				Assert.Contains("new SqlCommand(\"findcustomer\",con);", method);
				// Parameters are separated by ",\n", and the last one ends with no comma.
				Assert.Contains("new SqlParameter(\"@id\",SqlDbType.Int),\n", method);
				Assert.Contains("new SqlParameter(\"@name\",SqlDbType.VarChar,50)\n", method);
				// pt[1] is the second parameter, name, set from the field of the same name.
				Assert.Contains("pt[1].Value=this.name;", method);
				Assert.Contains("objFindcustomer.searchData();", MainClass.TWM.SPFCOpen.txtEditingArea.Text);
				Assert.Contains("private void frmFindcustomer_Load", MainClass.TWM.SPFCInstructions.txtEditingArea.Text);
				Assert.Equal("findcustomer", MainClass.TWM.TLProcedure.TabPages[5].Title);
				Assert.Equal("findcustomer", MainClass.TWM.TLFunction.TabPages[6].Title);
				Assert.Equal("Form Load Event Code For findcustomer", MainClass.TWM.TLFunctionCall.TabPages[6].Title);
				// The table pages are hidden while a procedure is shown.
				Assert.True(MainClass.TWM.TLProcedure.TabPages[0].Hidden);
				// A click in the emptied column list leaves the form-load code as it is.
				App.Raise(MainClass.DBExplorer.DATABaseExplorer.clstAttributes, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
				Assert.Contains("private void frmFindcustomer_Load", MainClass.TWM.SPFCInstructions.txtEditingArea.Text);

				// allcustomers has no parameters, so the method is selectData rather than
				// searchData and creates no SqlParameter.
				App.Select(App.Node(TestDatabase.Name, "Procedures", "allcustomers"));
				Assert.Contains("public DataTable selectData()", MainClass.TWM.SPFOpen.txtEditingArea.Text);
				Assert.DoesNotContain("SqlParameter", MainClass.TWM.SPFOpen.txtEditingArea.Text);
				App.Exit();
			});
		}
	}
}
