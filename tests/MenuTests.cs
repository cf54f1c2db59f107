using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SQLAndCSharp.Source.App.Classes;
using SQLAndCSharp.Source.GUI.Forms;
using Xunit;

namespace SQLAndCSharp.Tests
{
	/// <summary>
	/// The File, Edit, View, Tools and Help menus, after connecting and selecting a table or a
	/// procedure.
	/// </summary>
	public class MenuTests
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "sqlandcsharp-" + Guid.NewGuid().ToString("N"));

		public MenuTests()
		{
			TestDatabase.Make();
			Directory.CreateDirectory(folder);
		}

		/// <summary>
		/// Answers the save prompt with the named button, noting the database it shows.
		/// </summary>
		private static Func<string> AnswerSavePrompt(string button)
		{
			string database = null;
			App.WhenShown<frmSavePrompt>(delegate(frmSavePrompt prompt)
			{
				database = prompt.lblDatabase.Text;
				App.Click(prompt, button);
			});
			return () => database;
		}

		/// <summary>
		/// File > Save, saving in the test's folder under the name the dialog proposes; gives that
		/// path, which the dialog completes with the filter's extension.
		/// </summary>
		private string SaveAs()
		{
			string path = null;
			App.WhenFileDialogShown(delegate(string name)
			{
				path = Path.Combine(folder, name);
				return path;
			});
			App.Menu("&File", 5).PerformClick();
			return path;
		}

		/// <summary>
		/// File > Save, answered "server", and the message that it was saved.
		/// </summary>
		private static void SaveToServer()
		{
			AnswerSavePrompt("btnServer");
			Func<string> message = App.WhenMessageShown();
			App.Menu("&File", 5).PerformClick();
			Assert.Equal("Stored procedure saved successfully!", message());
		}

		private static object ProcedureCount(string name)
		{
			return TestDatabase.Scalar("select count(*) from information_schema.routines where routine_schema=@p0 and routine_name=@p1",
				TestDatabase.Name, name);
		}

		/// <summary>
		/// From a table: the prompt's Cancel does nothing, "file" writes the procedure to the
		/// .SQL file named after the table and tab, "server" creates it; a form code tab goes to a
		/// .cs file with the frm prefix.
		/// </summary>
		[Fact]
		public void SavingATablesOutputWritesFilesAndCreatesTheProcedure()
		{
			App.Run(delegate
			{
				App.StartAndSelect(TestDatabase.Name, "Tables", "customer");
				App.WorkIn(MainClass.TWM.Pinsert);
				MainClass.TWM.TLProcedure.TabPages[2].Selected = true;

				AnswerSavePrompt("btnCancel");
				App.Menu("&File", 5).PerformClick();
				Assert.Empty(Directory.GetFiles(folder));

				Func<string> database = AnswerSavePrompt("btnFile");
				string file = SaveAs() + ".SQL";
				Assert.Equal(TestDatabase.Name, database());
				Assert.Equal("sp_customer_Insert", Path.GetFileNameWithoutExtension(file));
				Assert.Equal(MainClass.TWM.Pinsert.txtEditingArea.Text, File.ReadAllText(file));

				Assert.Equal(0L, ProcedureCount("sp_customer_insert"));
				SaveToServer();
				Assert.Equal(1L, ProcedureCount("sp_customer_insert"));
				TestDatabase.Execute("call sqlcs_test.sp_customer_insert('Zed', '2000-01-02', 1)");
				Assert.Equal(1L, TestDatabase.Scalar("select count(*) from sqlcs_test.customer where name='Zed' and born='2000-01-02' and active=1"));
				App.Raise(MainClass.DBExplorer.DATABaseExplorer.linkLabelRefresh, "OnClick", EventArgs.Empty);
				App.Select(App.Node(TestDatabase.Name, "Procedures", "sp_customer_insert"));
				Assert.Equal("create procedure sp_customer_insert\n@name varchar(50),\n@born datetime,\n@active bit\nAS\n" +
					"insert into\ncustomer(name,born,active)\nvalues(@name,@born,@active)", MainClass.TWM.SPOpen.txtEditingArea.Text);

				App.Select(App.Node(TestDatabase.Name, "Tables", "customer"));
				App.WorkIn(MainClass.TWM.SPFCInstructions);
				file = SaveAs() + ".cs";
				Assert.Equal("frmCustomer", Path.GetFileNameWithoutExtension(file));
				Assert.Equal(MainClass.TWM.SPFCInstructions.txtEditingArea.Text, File.ReadAllText(file));
				App.Exit();
			});
		}

		/// <summary>
		/// From a procedure: "server" alters the opened procedure with the edited text.
		/// </summary>
		[Fact]
		public void SavingAnOpenedProcedureAltersItWithTheEditedText()
		{
			App.Run(delegate
			{
				App.StartAndSelect(TestDatabase.Name, "Procedures", "findcustomer");
				App.WorkIn(MainClass.TWM.SPOpen);
				MainClass.TWM.SPOpen.txtEditingArea.Text =
					"create procedure findcustomer\n@id int\nAS\nselect name from customer where customer.id=id\nGO";
				SaveToServer();
				Assert.Equal("select name from customer where customer.id=id", TestDatabase.Scalar(
					"select routine_definition from information_schema.routines where routine_schema=@p0 and routine_name='findcustomer'",
					TestDatabase.Name));
				Assert.Equal(1L, TestDatabase.Scalar(
					"select count(*) from information_schema.parameters where specific_schema=@p0 and specific_name='findcustomer'",
					TestDatabase.Name));
				App.Exit();
			});
		}

		/// <summary>
		/// A procedure made on the server, whose body names its parameters without "@",
		/// keeps its declared types and its meaning when it is opened and saved back unchanged.
		/// </summary>
		[Fact]
		public void SavingAnOpenedProcedureBackKeepsItsParameters()
		{
			TestDatabase.Execute("create definer='sqlcs'@'localhost' procedure sqlcs_test.cheaper(in maxamount decimal(8,2)) " +
				"select count(*) from orders where amount<maxamount",
				"insert into sqlcs_test.orders values (1, 1, 9.25)");
			App.Run(delegate
			{
				App.StartAndSelect(TestDatabase.Name, "Procedures", "cheaper");
				App.WorkIn(MainClass.TWM.SPOpen);
				Assert.StartsWith("create procedure cheaper\n@maxamount decimal(8,2)\nAS\n", MainClass.TWM.SPOpen.txtEditingArea.Text);
				SaveToServer();
				Assert.Equal("decimal(8,2)", TestDatabase.Scalar(
					"select dtd_identifier from information_schema.parameters where specific_schema=@p0 and specific_name='cheaper'",
					TestDatabase.Name));
				Assert.Equal(1L, TestDatabase.Scalar("call sqlcs_test.cheaper(9.5)"));
				App.Exit();
			});
		}

		/// <summary>
		/// The Edit menu, the toolbar and the editors' context menu act on the selected tab's
		/// editor in the active viewer.
		/// </summary>
		[Fact]
		public void EditCommandsActOnTheSelectedEditor()
		{
			App.Run(delegate
			{
				App.StartAndSelect(TestDatabase.Name, "Tables", "customer");
				App.WorkIn(MainClass.TWM.ClassCode);
				TextBox text = MainClass.TWM.ClassCode.txtEditingArea.TextAreaPainter;
				string original = text.Text;
				string other = MainClass.TWM.Pselect.txtEditingArea.Text;

				App.Menu("&Edit", 8).PerformClick();
				Assert.Equal(original, text.SelectedText);
				App.Menu("&Edit", 3).PerformClick();
				Assert.Equal("", text.Text);
				App.Menu("&Edit", 0).PerformClick();
				Assert.Equal(original, text.Text);
				App.Menu("&Edit", 1).PerformClick();
				Assert.Equal("", text.Text);
				App.Menu("&Edit", 5).PerformClick();
				Assert.Equal(original, text.Text);

				text.Select(0, 6);
				App.Menu("&Edit", 6).PerformClick();
				Assert.Equal(original.Substring(6), text.Text);

				ToolBar toolBar = MainClass.MainToolBar.ToolBar;
				text.Select(0, 7);
				App.Raise(toolBar, "OnButtonClick", new ToolBarButtonClickEventArgs(toolBar.Buttons[3]));
				text.Select(0, 0);
				App.Raise(toolBar, "OnButtonClick", new ToolBarButtonClickEventArgs(toolBar.Buttons[4]));
				Assert.Equal(original.Substring(6, 7) + original.Substring(6), text.Text);

				Assert.Same(MainClass.MainToolBar.MainContextMenu, MainClass.TWM.ClassCode.txtEditingArea.ContextMenu);
				MainClass.MainToolBar.MainContextMenu.MenuItems[4].PerformClick();
				MainClass.MainToolBar.MainContextMenu.MenuItems[3].PerformClick();
				Assert.Equal("", text.Text);
				Assert.Equal(other, MainClass.TWM.Pselect.txtEditingArea.Text);
				App.Exit();
			});
		}

		private static void CloseByItsButton(Control window)
		{
			Control bar = window.Controls.Cast<Control>().First(control => control.Controls.OfType<Button>().Any());
			bar.Controls.OfType<Button>().First().PerformClick();
		}

		/// <summary>
		/// The View menu brings back a window that the user closed.
		/// </summary>
		[Fact]
		public void ViewBringsBackAClosedWindow()
		{
			App.Run(delegate
			{
				App.StartAndSelect();
				Control explorer = MainClass.DBExplorer.DATABaseExplorer.Parent;
				Control[] windows = { explorer, MainClass.TWM.TLProcedure.GroupControl,
					MainClass.TWM.TLFunction.GroupControl, MainClass.TWM.TLFunctionCall.GroupControl };
				int[] commands = { 0, 2, 4, 5 };
				for (int i = 0; i < windows.Length; i++)
				{
					CloseByItsButton(windows[i]);
					Assert.False(windows[i].Visible);
					App.Menu("&View", commands[i]).PerformClick();
					Assert.True(windows[i].Visible);
				}
				App.Exit();
			});
		}

		/// <summary>
		/// Tools > Generate Connection Class writes DatabaseConnection.cs with the current
		/// server, login and database.
		/// </summary>
		[Fact]
		public void GenerateConnectionClassWritesTheConnectionString()
		{
			App.Run(delegate
			{
				App.StartAndSelect(TestDatabase.Name, "Tables", "customer");
				string file = null;
				App.WhenFileDialogShown(delegate(string name)
				{
					file = Path.Combine(folder, name + ".cs");
					return file;
				});
				App.Menu("&Tools", 2).PerformClick();
				Assert.Equal("DatabaseConnection.cs", Path.GetFileName(file));
				string code = File.ReadAllText(file);
				Assert.Contains("namespace sqlcs_test", code);
				Assert.Contains("\"server=localhost; uid=sqlcs; pwd=sqlcs_pw; database=sqlcs_test\"", code);
				App.Exit();
			});
		}

		/// <summary>
		/// Help > About opens the About box, and OK closes it.
		/// </summary>
		[Fact]
		public void AboutOpensTheAboutBox()
		{
			App.Run(delegate
			{
				App.StartAndSelect();
				frmAbout shown = null;
				App.WhenShown<frmAbout>(delegate(frmAbout about)
				{
					shown = about;
					App.Click(about, "btnOk");
				});
				App.Menu("&Help", 3).PerformClick();
				Assert.NotNull(shown);
				Assert.False(shown.Visible);
				App.Exit();
			});
		}
	}
}
