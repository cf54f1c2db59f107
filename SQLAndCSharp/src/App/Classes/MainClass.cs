/*
 * Starts the application and turns database objects picked in an explorer tree into generated
 * stored procedure and C# source text. The constructor creates the main form and the helper
 * objects; init() lays them out, shows the connection dialog and wires the event handlers; Main
 * then runs the message loop on this context. Selecting a node in FillListBox records the chosen
 * database, table or procedure in shared static fields. For a table, WriteCodeToTextEditor fills
 * the tabbed editors from the checked columns, and generateFormCode builds a form source from
 * those results.
 */
using System;
using System.Windows;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using SQLAndCSharp;
using SQLAndCSharp.Source;
using SQLAndCSharp.Source.App.Classes;
using SQLAndCSharp.Source.GUI.Classes;
using SQLAndCSharp.Source.GUI.Forms;

namespace SQLAndCSharp.Source.App.Classes
{
	/// <summary>
	/// Used as the ApplicationContext for Application.Run and given no MainForm, so closing the
	/// main form does not end the message loop by itself; onExit has to call Application.Exit.
	/// </summary>
	public class MainClass:System.Windows.Forms.ApplicationContext
	{
		/// <summary>
		/// The UI objects are static so that the static onExit handler and all instance handlers
		/// reach the same single set created by the constructor.
		/// </summary>
		public static frmMain MainFormObj;
		public static MainMenuManager MainMenu;
		public static MainToolBarManager MainToolBar;
		public static DBExplorerDocking DBExplorer;
		/// <summary>
		/// Unlike the other members this is an instance field; it is only shown once, modally, at
		/// the start of init().
		/// </summary>
		public frmFlash FormStartUp;
		public static TabbedWindowManager TWM;
		/// <summary>
		/// Selection state written by FillListBox and read by WriteCodeToTextEditor and
		/// generateFormCode; an empty string means no object of that kind is selected.
		/// </summary>
		public static string TableName="";
		public static string DatabaseName="";
		public static string StoredProcedureName="";
		/// <summary>
		/// Numeric IDs copied from tree node tags; TableID and ProcedureID are set to -1 when the
		/// current node is not of that kind.
		/// </summary>
		public static int DataBaseID;
		public static int TableID;
		public static int ProcedureID;
		public static FillUpDatabaseExplorer BUT;
		public static ProcedureManager PM;
		public static frmConnectionProfiles CP;
		
		/// <summary>
		/// Creation order matters: the main form must exist before ImageManager.Init reads its icon
		/// picture box and before DBExplorer is given it, and BUT must exist before CP is built
		/// from BUT.server.
		/// </summary>
		public MainClass()
		{
			//Show The Splash Screen
			FormStartUp=new frmFlash();
			//Create The Main Form
			MainFormObj=new frmMain();
			//Initialize The Image Manager For The Images
			ImageManager.Init(MainFormObj.pictureBoxIcons);
			//Create A New Tabbed Window Manager
			TWM=new TabbedWindowManager();
			// These objects are only constructed here; they are attached to the form and set up
			// later in init().
			MainToolBar=new MainToolBarManager();
			MainMenu=new MainMenuManager();
			DBExplorer=new DBExplorerDocking(MainFormObj);
			BUT=new FillUpDatabaseExplorer();
			// The connection profiles dialog receives the server object owned by BUT, so both
			// refer to the same server instance.
			CP=new frmConnectionProfiles(BUT.server);
			PM=new ProcedureManager();
		}
		
		//Method To Initialize All That It Needs
		private void init()
		{
			//Show the Splash Screen
			FormStartUp.ShowDialog();
			// The tabbed group, toolbar and menu are added to the form only after they are built,
			// and the tab group gets its context menu before its own init() runs.
			MainFormObj.Controls.Add(TWM.TABBEDGroup);
			TWM.contextMenu=MainToolBar.MainContextMenu;
			TWM.init();
			// Procedure tabs start hidden; FillListBox shows them again only when a table is
			// selected.
			TWM.hideProcedures();	
			MainToolBar.CreateMainToolBar();
			MainFormObj.Controls.Add(MainToolBar.MAINToolBar);
			MainMenu.CreateAllMenus();
			MainFormObj.Controls.Add(MainMenu.MAINMenu);
			// The tree and the attributes list share the main form's image list.
			DBExplorer.DATABaseExplorer.tvDatabaseExplorer.ImageList=MainFormObj.MainImageList;
			DBExplorer.DATABaseExplorer.clstAttributes.SmallImageList=MainFormObj.MainImageList;
			DBExplorer.SetOuterControl(MainToolBar.MAINToolBar);
			// The main form is shown before the connection dialog so that the dialog can be owned
			// by it.
			DBExplorer.show();
			//Show The Main Form
			MainFormObj.Show();
			//Show Connection Profiles Dialog
			CP.ShowDialog(MainFormObj);
			// Any result other than Cancel is treated as a connection request.
			if(CP.DialogResult!=DialogResult.Cancel)
			{
				// The dialog's credentials go to BUT before the tree is built, and the tree starts
				// without system objects.
				BUT.setServer(CP.serverName,CP.userName,CP.password,CP.trustedConnection);
				BUT.BuildUpTreeNoSystem(DBExplorer.DATABaseExplorer.tvDatabaseExplorer);
				// The attributes list is handed to PM here, so this link exists only after a
				// successful connection choice.
				PM.clb=DBExplorer.DATABaseExplorer.clstAttributes;
				DBExplorer.DATABaseExplorer.Enabled=true;
			}
			else
			{
				// On Cancel the explorer, toolbar and tabs are disabled and some menu entries are
				// switched off by position.
				DBExplorer.DATABaseExplorer.Enabled=false;
				MainToolBar.ToolBar.Enabled=false;
				TWM.TABBEDGroup.Enabled=false;
				// These menu entries are found by index, so reordering the File or Tools menu
				// changes which items get disabled.
				MainMenu.MAINMenu.MenuCommands["&File"].MenuCommands[3].Enabled=false;
				MainMenu.MAINMenu.MenuCommands["&File"].MenuCommands[5].Enabled=false;
				MainMenu.MAINMenu.MenuCommands["&File"].MenuCommands[6].Enabled=false;
				MainMenu.MAINMenu.MenuCommands["&Tools"].MenuCommands[2].Enabled=false;
				MainMenu.MAINMenu.MenuCommands["&Edit"].Visible=false;

			}
			// Handlers are wired in both branches; after a cancel they still exist, but the
			// controls they listen to are disabled.
			MainFormObj.Closing+=new System.ComponentModel.CancelEventHandler(onExit);
			// Toggling the system objects box and clicking Refresh both rebuild the tree from
			// scratch.
			DBExplorer.DATABaseExplorer.chkSystemObjects.CheckedChanged+=
				new EventHandler(ChangeTreeView);
			DBExplorer.DATABaseExplorer.linkLabelRefresh.Click+=
				new EventHandler(RefreshTreeView);
			// Selecting a tree node drives all code generation, and releasing the mouse over the
			// attributes list regenerates code for the current table.
			DBExplorer.DATABaseExplorer.tvDatabaseExplorer.AfterSelect+=
				new TreeViewEventHandler(FillListBox);
			DBExplorer.DATABaseExplorer.clstAttributes.MouseUp+=
				new MouseEventHandler(GenerateProcedureAndCode);
		}

		//The Entry Point For The Application
		[STAThread]
		static void Main() 
		{
			
			// The context is fully built and init() runs (splash and connection dialog included)
			// before the message loop starts; the STAThread attribute is required by Windows
			// Forms.
			MainClass Tm=new MainClass();
			Tm.init();
			//Run The Application
			Application.Run(Tm); 
		}
		/// <summary>
		/// Hooked to the main form's Closing event; it closes the server connection and then ends
		/// the application loop.
		/// </summary>
		public static void onExit(object sender,System.ComponentModel.CancelEventArgs e)
		{
			// Uses the server object that BUT owns.
			BUT.server.ConnectionContext.Disconnect();
			// Application.Exit() raises Closing again under Mono, so the handler is unhooked first.
			MainFormObj.Closing-=new System.ComponentModel.CancelEventHandler(onExit);
			// Needed because the context has no MainForm, so the loop would otherwise keep running
			// after the form closes.
			Application.Exit();
		}
		/// <summary>
		/// Rebuilds the tree whenever the system objects box changes, using the box's new state to
		/// pick between the full tree and the tree without system objects.
		/// </summary>
		private void ChangeTreeView(object sender, System.EventArgs e)
		{
			// Both views are cleared first so that nodes and columns from the previous build do
			// not remain.
			DBExplorer.DATABaseExplorer.tvDatabaseExplorer.Nodes.Clear();
			DBExplorer.DATABaseExplorer.clstAttributes.Items.Clear();
			// Reconnects before rebuilding so the tree reflects the server's current contents.
			BUT.reConnect();
			if(DBExplorer.DATABaseExplorer.chkSystemObjects.Checked)
				BUT.BuildUpTree(DBExplorer.DATABaseExplorer.tvDatabaseExplorer);
			else
				BUT.BuildUpTreeNoSystem(DBExplorer.DATABaseExplorer.tvDatabaseExplorer);
		}
		/// <summary>
		/// Does exactly the same rebuild as ChangeTreeView, driven by the Refresh link instead of
		/// the checkbox.
		/// </summary>
		private void RefreshTreeView(object sender, System.EventArgs e)
		{
			DBExplorer.DATABaseExplorer.tvDatabaseExplorer.Nodes.Clear();
			DBExplorer.DATABaseExplorer.clstAttributes.Items.Clear();
			BUT.reConnect();
			if(DBExplorer.DATABaseExplorer.chkSystemObjects.Checked)
				BUT.BuildUpTree(DBExplorer.DATABaseExplorer.tvDatabaseExplorer);
			else
				BUT.BuildUpTreeNoSystem(DBExplorer.DATABaseExplorer.tvDatabaseExplorer);
		}
		/// <summary>
		/// Updates the shared selection fields and the tab pages from the clicked node, based on
		/// the text of its parent: "Tables", "Procedures", any other parent, or no parent at all.
		/// </summary>
		private void FillListBox(object sender,TreeViewEventArgs e)
		{
			// A node with a parent sits inside a database; a node without one is a top-level node.
			if(e.Node.Parent!=null)
			{
				// A table node sits under a "Tables" node whose parent is the database node, so
				// the database name and ID come from the grandparent.
				if(e.Node.Parent.Text=="Tables")
				{
					TableName=e.Node.Text;
					StoredProcedureName="";
					DatabaseName=e.Node.Parent.Parent.Text;
					// Node tags hold numeric IDs; Convert.ToInt32 throws if a tag cannot be
					// converted.
					DataBaseID=Convert.ToInt32(e.Node.Parent.Parent.Tag);
					TableID=Convert.ToInt32(e.Node.Tag);
					ProcedureID=-1;
					// The column list must be filled before WriteCodeToTextEditor, which reads its
					// checked items.
					BUT.BuildUpListView(DBExplorer.DATABaseExplorer.clstAttributes,DataBaseID,TableID);
					TWM.showProcedures();
					// Tab pages are selected and retitled by fixed index, so the order of pages in
					// each tab group has to stay as it is.
					TWM.TLProcedure.TabPages[0].Selected=true;
					TWM.TLFunction.TabPages[5].Selected=true;
					TWM.TLFunctionCall.TabPages[6].Selected=true;
					TWM.TLFunction.TabPages[5].Title="Class For "+TableName;
					TWM.TLFunctionCall.TabPages[6].Title="Form Code For "+TableName;
					// For a table, the three procedure-result editors are disabled and the
					// instructions editor stays enabled.
					TWM.SPFCOpen.txtEditingArea.Enabled=false;
					TWM.SPFOpen.txtEditingArea.Enabled=false;
					TWM.SPOpen.txtEditingArea.Enabled=false;
					TWM.SPFCInstructions.txtEditingArea.Enabled=true;
					// Generates all table code right away, using whatever columns are checked in
					// the freshly filled list.
					WriteCodeToTextEditor();
				}
				else if(e.Node.Parent.Text=="Procedures")
				{
					// Procedure nodes clear the table selection and hide the table procedure tabs.
					TWM.TLFunction.TabPages[5].Title="";
					TableName="";
					StoredProcedureName=e.Node.Text;
					DatabaseName=e.Node.Parent.Parent.Text;
					DataBaseID=Convert.ToInt32(e.Node.Parent.Parent.Tag);
					TableID=-1;
					ProcedureID=Convert.ToInt32(e.Node.Tag);
					// The column list is emptied, so the MouseUp handler will not regenerate table
					// code while a procedure is selected.
					DBExplorer.DATABaseExplorer.clstAttributes.Items.Clear();
					TWM.hideProcedures();
					TWM.SPFCOpen.txtEditingArea.Enabled=true;
					TWM.SPFOpen.txtEditingArea.Enabled=true;
					TWM.SPOpen.txtEditingArea.Enabled=true;
					TWM.SPFCInstructions.txtEditingArea.Enabled=true;
					TWM.TLProcedure.TabPages[5].Title=e.Node.Text;
					TWM.TLFunction.TabPages[6].Title=e.Node.Text;
					TWM.TLFunctionCall.TabPages[5].Title=e.Node.Text;
					TWM.TLFunctionCall.TabPages[6].Title="Form Load Event Code For "+StoredProcedureName;
					TWM.TLProcedure.TabPages[5].Selected=true;
					TWM.TLFunction.TabPages[6].Selected=true;
					TWM.TLFunctionCall.TabPages[5].Selected=true;
					// The procedure body is looked up through the database and procedure IDs in
					// the node tags and shown as is.
					TWM.SPOpen.txtEditingArea.Text=BUT.server.Databases.ItemById(
						Convert.ToInt32(e.Node.Parent.Parent.Tag)).
						StoredProcedures.ItemById(Convert.ToInt32(e.Node.Tag)).TextBody;
					// The same body is fetched again for PM; procedureText is set before getInfo,
					// and getInfo runs before the generate calls whose results are read next.
					PM.procedureText=BUT.server.Databases.ItemById(Convert.ToInt32(e.Node.Parent.Parent.Tag)).StoredProcedures.ItemById(Convert.ToInt32(e.Node.Tag)).TextBody;
					PM.getInfo();
					PM.generateCode(StoredProcedureName,true);
					PM.generateCodeCall(StoredProcedureName);
					// code and codeCall are read only after generateCode and generateCodeCall have
					// run for this procedure.
					TWM.SPFOpen.txtEditingArea.Text=PM.code;
					TWM.SPFCOpen.txtEditingArea.Text=PM.codeCall;
					// Writes sample form-load code: a connection field, a variable named after the
					// lowercased procedure name with "Obj" added, and a Load handler that creates
					// both.
					TWM.SPFCInstructions.txtEditingArea.Text="//In Order To Use This Code Call. Use The Following Code On Form Loading\n";
					TWM.SPFCInstructions.txtEditingArea.Text+="\t\tDatabaseConnection con;\n";
					TWM.SPFCInstructions.txtEditingArea.Text+="\t\t"+Utility.makeFirstLetterCapital(StoredProcedureName)+"\t"+StoredProcedureName.ToLower()+"Obj;\n";
					TWM.SPFCInstructions.txtEditingArea.Text+="\t\tprivate void frm"+Utility.makeFirstLetterCapital(StoredProcedureName)+"_Load(object sender, System.EventArgs e)\n";
					TWM.SPFCInstructions.txtEditingArea.Text+="\t\t{\n";
					TWM.SPFCInstructions.txtEditingArea.Text+="\t\t\tthis.con=new DatabaseConnection();\n";
					TWM.SPFCInstructions.txtEditingArea.Text+="\t\t\t"+StoredProcedureName.ToLower()+"Obj=new\t"+Utility.makeFirstLetterCapital(StoredProcedureName)+"(this.con.DBConnection);\n";
					TWM.SPFCInstructions.txtEditingArea.Text+="\t\t}";
					TWM.TABBEDGroup.Refresh();
				}
				else
				{
					// Any other parent is taken to be the database node itself (for example a
					// "Tables" or "Procedures" folder), so the database name and ID come from the
					// direct parent.
					TWM.TLFunction.TabPages[5].Title="";
					TWM.TLFunctionCall.TabPages[6].Title="";
					TableName="";
					StoredProcedureName="";
					DatabaseName=e.Node.Parent.Text;
					DataBaseID=Convert.ToInt32(e.Node.Parent.Tag);
					// Both IDs are set to -1, because no table or procedure is selected.
					TableID=-1;
					ProcedureID=-1;
					TWM.SPFCOpen.txtEditingArea.Enabled=false;
					TWM.SPFOpen.txtEditingArea.Enabled=false;
					TWM.SPOpen.txtEditingArea.Enabled=false;
					TWM.SPFCInstructions.txtEditingArea.Enabled=false;
					TWM.TLProcedure.TabPages[5].Title="";
					TWM.TLFunction.TabPages[6].Title="";
					TWM.TLFunctionCall.TabPages[5].Title="";
					// Clears columns and hides table tabs so that no stale table code can be
					// regenerated.
					DBExplorer.DATABaseExplorer.clstAttributes.Items.Clear();
					TWM.hideProcedures();
				}
			}
			else
			{
				// Top-level node: titles are cleared, editors are disabled, the column list is
				// emptied and the procedure tabs are hidden; DatabaseName and the IDs are left as
				// they were.
				TWM.TLFunction.TabPages[5].Title="";
				TWM.TLFunctionCall.TabPages[6].Title="";
				TWM.SPFCOpen.txtEditingArea.Enabled=false;
				TWM.SPFOpen.txtEditingArea.Enabled=false;
				TWM.SPOpen.txtEditingArea.Enabled=false;
				TWM.SPFCInstructions.txtEditingArea.Enabled=false;
				TWM.TLProcedure.TabPages[5].Title="";
				TWM.TLFunction.TabPages[6].Title="";
				TWM.TLFunctionCall.TabPages[5].Title="";
				TWM.SPFCOpen.txtEditingArea.Enabled=true;
				DBExplorer.DATABaseExplorer.clstAttributes.Items.Clear();
				TWM.hideProcedures();
			}
		}
		/// <summary>
		/// Triggered on mouse release over the attributes list, so checking or unchecking a column
		/// refreshes the generated code.
		/// </summary>
		private void GenerateProcedureAndCode(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The list holds columns only while a table is selected.
			if(DBExplorer.DATABaseExplorer.clstAttributes.Items.Count>0)
				WriteCodeToTextEditor();
		}
		/// <summary>
		/// Builds all table-level output for TableName from the checked columns and writes it into
		/// the tabbed editors.
		/// </summary>
		private void WriteCodeToTextEditor()
		{
			string ClassCode="";
			// The five procedure texts are produced first, because each later round of code
			// generation reads one of them back from PM.
			PM.generateSelectProcedure(TableName);
			PM.generateUpdateProcedure(TableName);
			PM.generateDeleteProcedure(TableName);
			PM.generateInsertProcedure(TableName);
			PM.generateSearchProcedure(TableName);
			TWM.Pdelete.txtEditingArea.Text=PM.deleteProcedureText;
			TWM.Pupdate.txtEditingArea.Text=PM.updateProcedureText;
			TWM.Pinsert.txtEditingArea.Text=PM.insertProcedureText;
			TWM.Psearch.txtEditingArea.Text=PM.searchProcedureText;
			TWM.Pselect.txtEditingArea.Text=PM.selectProcedureText;
			// The class header puts the class inside a namespace named after the database, with
			// the class named after the table run through makeFirstLetterCapital.
			ClassCode+="using System;\n";
			ClassCode+="using System.Data;\n";
			ClassCode+="using System.Data.SqlClient;\n";
			ClassCode+="\nnamespace "+DatabaseName;
			ClassCode+="\n{";
			ClassCode+="\n\tclass "+Utility.makeFirstLetterCapital(TableName);
			ClassCode+="\n\t{\n\n"; 
			// Each checked column becomes a field whose type comes from getCSharpName and whose
			// name is the lowercased column name.
			for(int i=0;i<DBExplorer.DATABaseExplorer.clstAttributes.CheckedItems.Count;i++)
			{
				ClassCode+="\t"+Utility.getCSharpName(((Attribute)
					DBExplorer.DATABaseExplorer.clstAttributes.CheckedItems[i].Tag).DataType.ToLower())+"\t"+
					((Attribute)DBExplorer.DATABaseExplorer.clstAttributes.CheckedItems[i].Tag).name.ToLower()+";\n";
			}
			ClassCode+="\n";
			ClassCode+="\tDataTable dt;\n";
			ClassCode+="\tSqlConnection con;\n";
			// The generated constructor takes an SqlConnection and creates an empty DataTable.
			ClassCode+="//Constructor\n";
			ClassCode+="\tpublic "+Utility.makeFirstLetterCapital(TableName)+"(SqlConnection con)\n";
			ClassCode+="\t{\n";
			ClassCode+="\t\tdt=new DataTable();\n";
			ClassCode+="\t\tthis.con=con;\n";
			ClassCode+="\t}\n";			
			ClassCode+="//Get Set Property\n";
			// Each checked column also becomes a property named by the uppercased column name,
			// which wraps the lowercased field; so field and property names differ only in case.
			for(int i=0;i<DBExplorer.DATABaseExplorer.clstAttributes.CheckedItems.Count;i++)
			{
				ClassCode+="\tpublic "+Utility.getCSharpName(((Attribute)
					DBExplorer.DATABaseExplorer.clstAttributes.CheckedItems[i].Tag).DataType.ToLower())+"\t"+
					((Attribute)DBExplorer.DATABaseExplorer.clstAttributes.CheckedItems[i].Tag).name.ToUpper()+"\n";
				ClassCode+="\t{\n";
				ClassCode+="\t\tget\n";
				ClassCode+="\t\t{\n";
				ClassCode+="\t\treturn this."+
					((Attribute)DBExplorer.DATABaseExplorer.clstAttributes.CheckedItems[i].Tag).name.ToLower()+";\n";
				ClassCode+="\t\t}\n";
				ClassCode+="\n";
				ClassCode+="\t\tset\n";
				ClassCode+="\t\t{\n";
				ClassCode+="\t\tthis."+
					((Attribute)DBExplorer.DATABaseExplorer.clstAttributes.CheckedItems[i].Tag).name.ToLower()+"=value;\n";
				ClassCode+="\t\t}\n";
				ClassCode+="\t}\n\n";
				
			}
			// Each of the five rounds sets procedureText, calls getInfo and generateCode, reads
			// code, then calls generateCodeCall and reads codeCall; PM's results are replaced each
			// round, so every read must come before the next round starts.
			PM.procedureText=PM.selectProcedureText;
			PM.getInfo();
			// false is passed here for table code, while the procedure branch of FillListBox
			// passes true.
			PM.generateCode(TableName,false);
			TWM.Fselect.txtEditingArea.Text=PM.code;
			// The code from each round is appended to the class text as well as being shown in its
			// own tab.
			ClassCode+="\n\n//Select From Database\n"+PM.code;
			PM.generateCodeCall(TableName);
			TWM.FCselect.txtEditingArea.Text=PM.codeCall;
			PM.procedureText=PM.searchProcedureText;
			PM.getInfo();
			PM.generateCode(TableName,false);
			TWM.Fsearch.txtEditingArea.Text=PM.code;
			ClassCode+="\n\n//Search From Database\n"+PM.code;
			PM.generateCodeCall(TableName);
			TWM.FCsearch.txtEditingArea.Text=PM.codeCall;
			PM.procedureText=PM.insertProcedureText;
			PM.getInfo();
			PM.generateCode(TableName,false);
			TWM.Finsert.txtEditingArea.Text=PM.code;	
			ClassCode+="\n\n//Insert into Database\n"+PM.code;
			PM.generateCodeCall(TableName);
			TWM.FCinsert.txtEditingArea.Text=PM.codeCall;

			// The update round follows the same sequence as the select, search and insert rounds.
			PM.procedureText=PM.updateProcedureText;
			PM.getInfo();
			PM.generateCode(TableName,false);
			TWM.Fupdate.txtEditingArea.Text=PM.code;	
			ClassCode+="\n\n//Update Database\n"+PM.code;
			PM.generateCodeCall(TableName);
			TWM.FCupdate.txtEditingArea.Text=PM.codeCall;
 
			// Delete is the last round; its call text fills FCdelete, which generateFormCode reads
			// later.
			PM.procedureText=PM.deleteProcedureText;
			PM.getInfo();
			PM.generateCode(TableName,false);
			TWM.Fdelete.txtEditingArea.Text=PM.code;	
			ClassCode+="\n\n//Delete From Database\n"+PM.code;

			PM.generateCodeCall(TableName);
			TWM.FCdelete.txtEditingArea.Text=PM.codeCall;

			// Closes the class and namespace braces opened in the header.
			ClassCode+="\n\t}";
			ClassCode+="\n}";
			TWM.ClassCode.txtEditingArea.Text=ClassCode;
			// generateFormCode must run after all five rounds because it copies the insert, update
			// and delete call texts from their tabs.
			TWM.SPFCInstructions.txtEditingArea.Text=generateFormCode();
			TWM.TABBEDGroup.Refresh();
		}
		/// <summary>
		/// Builds a Windows Forms class source for the selected table, with one label and one input
		/// control for each checked column plus a data grid and four buttons.
		/// </summary>
		private string generateFormCode()
		{
			string ClassCode="";
			string formClassName="";
			string dataGridName="";
			string tableName="";
			int i;
			int numberOfObjects=DBExplorer.DATABaseExplorer.clstAttributes.CheckedItems.Count;
			// One FormObject per checked column; when no column is checked the array is empty and
			// the form gets only the buttons and the grid.
			FormObject[] obj=new FormObject[numberOfObjects];
			// The table name with its first letter capitalized names the table class, the grid
			// ("dtg" + name) and the form ("frm" + name).
			tableName=Utility.makeFirstLetterCapital(TableName);
			dataGridName="dtg"+tableName;
			formClassName="frm"+tableName;
			ClassCode+="using System;\n";
			ClassCode+="using System.Drawing;\n";
			ClassCode+="using System.Collections;\n";
			ClassCode+="using System.ComponentModel;\n";
			ClassCode+="using System.Windows.Forms;\n";
			ClassCode+="using System.Data;\n";
			ClassCode+="\nnamespace "+DatabaseName;
			ClassCode+="\n{";
			ClassCode+="\n\tclass "+ formClassName  +" : System.Windows.Forms.Form"; 
			ClassCode+="\n\t{\n\n";
			ClassCode+="\t\tprivate System.Windows.Forms.Button btnUpdate;\n";
			ClassCode+="\t\tprivate System.Windows.Forms.Button btnDelete;\n";
			ClassCode+="\t\tprivate System.Windows.Forms.Button btnInsert;\n";
			ClassCode+="\t\tprivate System.Windows.Forms.Button btnOk;\n";
			ClassCode+="\t\tprivate System.Windows.Forms.GroupBox gpbButtons;\n";
			ClassCode+="\t\tprivate System.Windows.Forms.DataGrid "+ dataGridName +";\n";
			//Create Form Object
			/*
			 *Create Arrays Of Objects And Labels
			 *Get The Name And The DataType
			 *
			 */
			for(i=0;i<numberOfObjects;i++)
			{
				// Each FormObject takes the capitalized column name, the C# type name from
				// getCSharpName and the primary key flag.
				obj[i]=new FormObject(
					Utility.makeFirstLetterCapital(
					((Attribute)DBExplorer.DATABaseExplorer.clstAttributes.CheckedItems[i].Tag).name),
					Utility.getCSharpName(
					((Attribute)DBExplorer.DATABaseExplorer.clstAttributes.CheckedItems[i].Tag).DataType.ToLower()),
					((Attribute)DBExplorer.DATABaseExplorer.clstAttributes.CheckedItems[i].Tag).primaryKey);
				ClassCode+="\t\tprivate System.Windows.Forms.Label\tlbl"+obj[i].Name+";\n";
				// The control kind is chosen in order: DateTime first, then primary key, then
				// bool, then text; a DateTime primary key therefore gets a date picker.
				if(obj[i].DataType=="DateTime")
					ClassCode+="\t\tprivate System.Windows.Forms.DateTimePicker\tdtp"+obj[i].Name+";\n";
				else if(obj[i].isPrimaryKey)
				{
					ClassCode+="\t\tprivate System.Windows.Forms.ComboBox\tcbo"+obj[i].Name+";\n";
					// The DataType field is overwritten with "ComboBox" so that the later loops,
					// which test DataType only, produce a combo box for this column.
					obj[i].DataType="ComboBox";
				}
				else
				{
					// These tests compare against the exact strings returned by
					// Utility.getCSharpName, so a different spelling there falls through to a
					// TextBox.
					if(obj[i].DataType=="bool")
						ClassCode+="\t\tprivate System.Windows.Forms.CheckBox\tchk"+obj[i].Name+";\n";
					else
						ClassCode+="\t\tprivate System.Windows.Forms.TextBox\ttxt"+obj[i].Name+";\n";
				}	
			}
			// The generated form holds a connection, an instance of the table class and a
			// DataTable for the grid.
			ClassCode+="//Database Related Objects\n";
			ClassCode+="\t\tDatabaseConnection con;\n";
			ClassCode+="\t\t"+tableName+"\tobj"+tableName+";\n";
			ClassCode+="\t\tDataTable\tdt"+tableName+";\n";
			ClassCode+="//end Database Related Objects\n";
			ClassCode+="\t\tprivate System.ComponentModel.Container components = null;\n";		
			// The generated constructor calls InitializeComponent before creating the connection
			// and the table object.
			ClassCode+="\t\tpublic "+formClassName+"()\n";
			ClassCode+="\t\t{\n";
			ClassCode+="\n";
			ClassCode+="\t\t\tInitializeComponent();\n";
			ClassCode+="\n";
			ClassCode+="\t\t\tthis.con=new DatabaseConnection();\n";
			ClassCode+="\t\t\tthis.dt"+tableName+"=new DataTable();\n";
			ClassCode+="\t\t\tobj"+tableName+"=new\t"+tableName+"(this.con.DBConnection);\n";
			ClassCode+="\t\t}\n";
			ClassCode+="\t\tprotected override void Dispose( bool disposing )\n";
			ClassCode+="\t\t{\n";
			ClassCode+="\t\t\tif( disposing )\n";
			ClassCode+="\t\t\t{\n";
			ClassCode+="\t\t\t\tif (components != null) \n";
			ClassCode+="\t\t\t\t{\n";
			ClassCode+="\t\t\t\tcomponents.Dispose();\n";
			ClassCode+="\t\t\t\t}\n";
			ClassCode+="\t\t\t}\n";
			ClassCode+="\t\t\tbase.Dispose( disposing );\n";
			ClassCode+="\t\t}\n\n";
			ClassCode+="\t\t#region Windows Form Designer generated code\n";
			ClassCode+="\t\tprivate void InitializeComponent()\n";
			ClassCode+="\t\t{\n";
			ClassCode+="\t\t\tthis.btnInsert = new System.Windows.Forms.Button();\n";
			ClassCode+="\t\t\tthis.btnUpdate = new System.Windows.Forms.Button();\n";
			ClassCode+="\t\t\tthis.btnDelete = new System.Windows.Forms.Button();\n";
			ClassCode+="\t\t\tthis.btnOk = new System.Windows.Forms.Button();\n";
			ClassCode+="\t\t\tthis.gpbButtons = new System.Windows.Forms.GroupBox();\n";
			ClassCode+="\t\t\tthis."+ dataGridName +" = new System.Windows.Forms.DataGrid();\n";
			// Creates the controls in the same order and with the same prefixes as the field
			// declarations, so every declared field gets assigned.
			for(i=0;i<obj.Length;i++)
			{
				ClassCode+="\t\t\tthis.lbl"+obj[i].Name+"=new System.Windows.Forms.Label();\n";
				if(obj[i].DataType=="ComboBox")
					ClassCode+="\t\t\tthis.cbo"+obj[i].Name+"=new System.Windows.Forms.ComboBox();\n";
				else if(obj[i].DataType=="bool")
					ClassCode+="\t\t\tthis.chk"+obj[i].Name+"=new System.Windows.Forms.CheckBox();\n";
				else if(obj[i].DataType=="DateTime")
					ClassCode+="\t\t\tthis.dtp"+obj[i].Name+"=new System.Windows.Forms.DateTimePicker();\n";
				else
					ClassCode+="\t\t\tthis.txt"+obj[i].Name+"=new System.Windows.Forms.TextBox();\n";
				
			}
			// Layout is suspended and the grid's initialization is opened before the properties
			// are set, and both are closed at the end.
			ClassCode+="\t\t\tthis.gpbButtons.SuspendLayout();\n";
			ClassCode+="\t\t\t((System.ComponentModel.ISupportInitialize)(this."+ dataGridName +")).BeginInit();\n";
			ClassCode+="\t\t\tthis.SuspendLayout();\n";
			ClassCode+="\t\t\t//\n";
			ClassCode+="\t\t\t// btnInsert\n";
			ClassCode+="\t\t\t//\n";
			ClassCode+="\t\t\tthis.btnInsert.Location = new System.Drawing.Point(24, 24);\n";
			ClassCode+="\t\t\tthis.btnInsert.Name = \"btnInsert\";\n";
			ClassCode+="\t\t\tthis.btnInsert.Size = new System.Drawing.Size(72, 32);\n";
			ClassCode+="\t\t\tthis.btnInsert.TabIndex = 0;\n";
			ClassCode+="\t\t\tthis.btnInsert.Text = \"&Insert\";\n";
			ClassCode+="\t\t\tthis.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);\n";
			ClassCode+="\t\t\t// \n";
			ClassCode+="\t\t\t// btnUpdate\n";
			ClassCode+="\t\t\t// \n";
			ClassCode+="\t\t\tthis.btnUpdate.Location = new System.Drawing.Point(112, 24);\n";
			ClassCode+="\t\t\tthis.btnUpdate.Name = \"btnUpdate\";\n";
			ClassCode+="\t\t\tthis.btnUpdate.Size = new System.Drawing.Size(72, 32);\n";
			ClassCode+="\t\t\tthis.btnUpdate.TabIndex = 1;\n";
			ClassCode+="\t\t\tthis.btnUpdate.Text = \"&Update\";\n";
			ClassCode+="\t\t\tthis.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);\n";
			ClassCode+="\t\t\t// \n";
			ClassCode+="\t\t\t// btnDelete\n";
			ClassCode+="\t\t\t// \n";
			ClassCode+="\t\t\tthis.btnDelete.Location = new System.Drawing.Point(200, 24);\n";
			ClassCode+="\t\t\tthis.btnDelete.Name = \"btnDelete\";\n";
			ClassCode+="\t\t\tthis.btnDelete.Size = new System.Drawing.Size(72, 32);\n";
			ClassCode+="\t\t\tthis.btnDelete.TabIndex = 2;\n";
			ClassCode+="\t\t\tthis.btnDelete.Text = \"&Delete\";\n";
			ClassCode+="\t\t\tthis.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);\n";
			ClassCode+="\t\t\t// \n";
			ClassCode+="\t\t\t// btnOk\n";
			ClassCode+="\t\t\t// \n";
			ClassCode+="\t\t\tthis.btnOk.Location = new System.Drawing.Point(288, 24);\n";
			ClassCode+="\t\t\tthis.btnOk.Name = \"btnOk\";\n";
			ClassCode+="\t\t\tthis.btnOk.Size = new System.Drawing.Size(72, 32);\n";
			ClassCode+="\t\t\tthis.btnOk.TabIndex = 3;\n";
			ClassCode+="\t\t\tthis.btnOk.Text = \"&Ok\";\n";
			ClassCode+="\t\t\tthis.btnOk.Click += new System.EventHandler(this.btnOk_Click);\n";
			ClassCode+="\t\t\t// \n";
			ClassCode+="\t\t\t// gpbButtons\n";
			ClassCode+="\t\t\t// \n";
			ClassCode+="\t\t\tthis.gpbButtons.Controls.Add(this.btnOk);\n";
			ClassCode+="\t\t\tthis.gpbButtons.Controls.Add(this.btnUpdate);\n";
			ClassCode+="\t\t\tthis.gpbButtons.Controls.Add(this.btnInsert);\n";
			ClassCode+="\t\t\tthis.gpbButtons.Controls.Add(this.btnDelete);\n";
			ClassCode+="\t\t\tthis.gpbButtons.Location = new System.Drawing.Point(16, 320);\n";
			ClassCode+="\t\t\tthis.gpbButtons.Name = \"gpbButtons\";\n";
			ClassCode+="\t\t\tthis.gpbButtons.Size = new System.Drawing.Size(384, 72);\n";
			ClassCode+="\t\t\tthis.gpbButtons.TabIndex = 0;\n";
			ClassCode+="\t\t\tthis.gpbButtons.TabStop = false;\n";
			ClassCode+="\t\t\t// \n";
			ClassCode+="\t\t\t// "+ dataGridName +"\n";
			ClassCode+="\t\t\t// \n";
			ClassCode+="\t\t\tthis."+ dataGridName +".DataMember = \"\";\n";
			ClassCode+="\t\t\tthis."+ dataGridName +".HeaderForeColor = System.Drawing.SystemColors.ControlText;\n";
			ClassCode+="\t\t\tthis."+ dataGridName +".Location = new System.Drawing.Point(408, 304);\n";
			ClassCode+="\t\t\tthis."+ dataGridName +".Name = \""+ dataGridName +"\";\n";
			ClassCode+="\t\t\tthis."+ dataGridName +".Size = new System.Drawing.Size(240, 88);\n";
			ClassCode+="\t\t\tthis."+ dataGridName +".TabIndex = 1;\n";
			// Column controls start at (0,0) and step down 25 pixels; once y reaches 300 a new
			// column starts at y=10, 200 pixels to the right. For example, 12 fields fill y=0 to
			// 275, and the 13th goes to (200,10).
			int x=0,y=0;
			for(i=0;i<obj.Length;i++)
			{
				// TabIndex starts at i+2 because 0 and 1 are taken by the button group and the
				// grid.
				ClassCode+=Utility.generateDesignerCode(obj[i].DataType,obj[i].Name,new Point(x,y),i+2);
				y+=25;
				if(y>=300)
				{
					y=10;
					x+=200;
				}
			}

			ClassCode+="\t\t\t//\n";
			ClassCode+="\t\t\t// "+ formClassName +"\n";
			ClassCode+="\t\t\t//\n";
			ClassCode+="\t\t\tthis.AutoScaleBaseSize = new System.Drawing.Size(5, 13);\n";
			// The client width is 656 unless the column layout has moved x past 656; for example,
			// after four wraps x is 800 and the width becomes 800.
			if(x>656)
				ClassCode+="\t\t\tthis.ClientSize = new System.Drawing.Size("+x.ToString()+", 398);\n";
			else
				ClassCode+="\t\t\tthis.ClientSize = new System.Drawing.Size(656, 398);\n";
			ClassCode+="\t\t\tthis.Controls.Add(this.gpbButtons);\n";
			ClassCode+="\t\t\tthis.Controls.Add(this."+ dataGridName +");\n";
			// Adds the column controls to the form, picking the same control kind as in the
			// earlier loops.
			for(i=0;i<obj.Length;i++)
			{
				ClassCode+="\t\t\tthis.Controls.Add(this.lbl"+obj[i].Name+");\n";
				if(obj[i].DataType=="ComboBox")
					ClassCode+="\t\t\tthis.Controls.Add(this.cbo"+obj[i].Name+");\n";
				else if(obj[i].DataType=="bool")
					ClassCode+="\t\t\tthis.Controls.Add(this.chk"+obj[i].Name+");\n";
				else if(obj[i].DataType=="DateTime")
					ClassCode+="\t\t\tthis.Controls.Add(this.dtp"+obj[i].Name+");\n";
				else
					ClassCode+="\t\t\tthis.Controls.Add(this.txt"+obj[i].Name+");\n";
				
			}

			ClassCode+="\t\t\tthis.Name = \""+ formClassName +"\";\n";
			ClassCode+="\t\t\tthis.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;\n";
			ClassCode+="\t\t\tthis.Text = \""+tableName+"\";\n";
			// Hooks the Load handler that is defined at the end of the generated text.
			ClassCode+="\t\t\tthis.Load += new System.EventHandler(this."+ formClassName +"_Load);\n";
			ClassCode+="\t\t\tthis.gpbButtons.ResumeLayout(false);\n";
			ClassCode+="\t\t\t((System.ComponentModel.ISupportInitialize)(this."+ dataGridName +")).EndInit();\n";
			ClassCode+="\t\t\tthis.ResumeLayout(false);\n";
			ClassCode+="\t\t}\n";
			ClassCode+="\t\t#endregion\n";
			ClassCode+="\n";
			// The generated Main is emitted inside comments, so the form has no entry point of its
			// own.
			ClassCode+="\t\t//Uncomment This Code if this is your Main Form\n";
			ClassCode+="\t\t\n";
			ClassCode+="//\t\t[STAThread]\n";
			ClassCode+="//\t\tstatic void Main()\n";
			ClassCode+="//\t\t{\n";
			ClassCode+="//\t\t\tApplication.Run(new "+formClassName+"());\n";
			ClassCode+="//\t\t}\n";
			ClassCode+="\t\t\n\n";
			// The insert, update and delete call texts are copied from the tabs filled by
			// WriteCodeToTextEditor, so the output depends on that method having run first.
			ClassCode+=TWM.FCinsert.txtEditingArea.Text;
			
			ClassCode+="\n\n";
			ClassCode+=TWM.FCupdate.txtEditingArea.Text;

			ClassCode+="\n\n";
			ClassCode+=TWM.FCdelete.txtEditingArea.Text;
			ClassCode+="\n\n";
			// Besides the copied tab texts, only the Ok handler and the Load handler are written
			// here.
			ClassCode+="\t\tprivate void btnOk_Click(object sender, System.EventArgs e)\n";
			ClassCode+="\t\t{\n";
			ClassCode+="\t\t\tthis.Close();\n";
			ClassCode+="\t\t}\n\n";
			ClassCode+="\t\tprivate void "+ formClassName +"_Load(object sender, System.EventArgs e)\n";
			ClassCode+="\t\t{\n";
			// The generated Load handler fills the DataTable from the table object's selectData
			// and binds it to the grid.
			ClassCode+="\t\t\tthis.dt"+tableName+"=this.obj"+tableName+".selectData();\n";
			ClassCode+="\t\t\tthis."+ dataGridName +".DataSource=this.dt"+tableName+";\n";
			ClassCode+="\t\t}\n";
			ClassCode+="\n";
			ClassCode+="\n\t}";
			ClassCode+="\n}";
			return ClassCode;
		}
	}
}
