/*
 * Builds the main menu bar on a Crownwood Magic MenuControl and sends each menu click to static
 * handlers that act on application state held in MainClass. The submenu arrays are created
 * together with their handlers in field initializers. The constructor then assigns icons by array
 * index, and CreateAllMenus attaches each submenu under its top-level caption, so it has to run
 * before the menu is shown. OpenProfile connects to a server and enables the panels, toolbar, tab
 * group and several menu items. Save writes the selected editor tab to a file or to the server,
 * the Edit handlers run text-editor actions on the selected tab, and GenerateConnectionClass
 * writes out a generated C# source file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.Magic.Menus;
using SQLAndCSharp.Source.App.Classes;
using SQLAndCSharp.Source.GUI.Classes;
using SQLAndCSharp.Source.GUI.Controls;
using SQLAndCSharp.Source.GUI.Forms;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Actions;

namespace SQLAndCSharp.Source.GUI.Classes
{
    /// <summary>
    /// Owns one MenuControl and the command arrays placed into it. Other code reads the control
    /// through MAINMenu and also reaches items through MainClass.MainMenu, by caption and by index.
    /// </summary>
    public class MainMenuManager
    {
        //--- Data Members ---
        private MenuControl MainMenu = new MenuControl();
        /// <summary>
        /// Top-level captions. CreateAllMenus looks up each submenu parent by these exact strings,
        /// ampersand included, so a changed caption must also be changed in CreateAllMenus and in
        /// OpenProfile.
        /// </summary>
        private MenuCommand[] mainMenusCollection = new MenuCommand[]
            {
                new MenuCommand("&File"),
                new MenuCommand("&Edit"),
                new MenuCommand("&View"),
                new MenuCommand("&Tools"),
                new MenuCommand("&Help")
            };

        // File Menu
        private MenuCommand[] FileMenuCollection = new MenuCommand[]
            {
                new MenuCommand("&New Profile"),                                        // 0
                new MenuCommand("&Open Profile",Shortcut.CtrlO,new EventHandler(OpenProfile)),                            // 1
                new MenuCommand("-"),
                new MenuCommand("N&ew Procedure",Shortcut. CtrlN),                                  // 3
                new MenuCommand("-"),
                new MenuCommand("&Save",Shortcut.CtrlS,new EventHandler(Save)),               // 5
                new MenuCommand("&Save All",Shortcut.CtrlShiftS),     // 6
                new MenuCommand("-"),
                new MenuCommand("&Exit",Shortcut.AltF4,new EventHandler(Exit))               // 8
            } ;

        // Edit Menu
        private MenuCommand[] EditMenuCollection = new MenuCommand[]
            {
                new MenuCommand("&Undo",Shortcut.CtrlZ,new EventHandler(Undo)),                 // 0
                new MenuCommand("&Redo",Shortcut.CtrlShiftZ,new EventHandler(Redo)),                 // 1
                new MenuCommand("-"),
                new MenuCommand("&Cut",Shortcut.CtrlX,new EventHandler(Cut)),                   // 3
                new MenuCommand("C&opy",Shortcut.CtrlC,new EventHandler(Copy)),                  // 4
                new MenuCommand("&Paste",Shortcut.CtrlV,new EventHandler(Paste)),               // 5
                new MenuCommand("&Delete",Shortcut.Del,new EventHandler(Delete)),               // 6
                new MenuCommand("-"),
                new MenuCommand("&Select All",Shortcut.CtrlA,new EventHandler(SelectAll)),         // 8
                new MenuCommand("-"),
                new MenuCommand("&Find",Shortcut.CtrlF),                                           // 10
                new MenuCommand("&Replace",Shortcut.CtrlH)                                          // 11

            } ;

        // View Menu
        private MenuCommand[] ViewMenuCollection = new MenuCommand[]
            {
                new MenuCommand("&Database Explorer",new EventHandler(ShowExplorer)),                                           // 0
                new MenuCommand("-"),
                new MenuCommand("&Procedure Viewer",new EventHandler(ShowProcedureViewer)),                                     // 2
                new MenuCommand("-"),
                new MenuCommand("&Function Source Viewer",new EventHandler(ShowSourceViewer)),                                   // 4
                new MenuCommand("&Function Call Source Viewer",new EventHandler(ShowSourceCallViewer))       // 5
            } ;

        // Tools Menu
        private MenuCommand[] ToolMenuCollection = new MenuCommand[]
            {
                new MenuCommand("&Options..."),                                                     // 0
                new MenuCommand("-") ,
                new MenuCommand("&Generate Connection Class",new EventHandler(GenerateConnectionClass)),  // 2
            } ;

        // Help Menu
        private MenuCommand[] HelpMenuCollection = new MenuCommand[]
            {
                new MenuCommand("&Contents",Shortcut.CtrlF1),                                      // 0
                new MenuCommand("&Index"),
                new MenuCommand("-"),
                new MenuCommand("&About SQL And C #...", new EventHandler(OpenFormAbout))                              // 3
            } ;

        

        //--- Constructors ---
        public MainMenuManager() 
        {
            // Icons are set by position, so these indices must match the array layout above, where
            // File positions 2, 4 and 7 are separators. Inserting an item shifts every later index
            // here, and also the File indices 3, 5 and 6 that OpenProfile enables.
            FileMenuCollection[0].Image = null;
            FileMenuCollection[1].Image = ImageManager.Open;
            FileMenuCollection[2].Image = null;
            FileMenuCollection[3].Image = ImageManager.New;
            FileMenuCollection[4].Image = null;
            FileMenuCollection[5].Image = ImageManager.Save;
            FileMenuCollection[6].Image = null;
            FileMenuCollection[7].Image = null;
            FileMenuCollection[8].Image = null;

            // Edit positions 2, 7 and 9 are separators. Find at 10 takes the search icon, while
            // Replace at 11 gets none.
            EditMenuCollection[0].Image = ImageManager.Undo;
            EditMenuCollection[1].Image = ImageManager.Redo;
            EditMenuCollection[2].Image = null;
            EditMenuCollection[3].Image = ImageManager.Cut;
            EditMenuCollection[4].Image = ImageManager.Copy;
            EditMenuCollection[5].Image = ImageManager.Paste;
            EditMenuCollection[6].Image = ImageManager.Delete;
            EditMenuCollection[7].Image = null;
            EditMenuCollection[8].Image = null;
            EditMenuCollection[9].Image = null;
            EditMenuCollection[10].Image = ImageManager.Search;
            EditMenuCollection[11].Image = null;

            // No View item gets an icon.
            ViewMenuCollection[0].Image = null;
            ViewMenuCollection[1].Image = null;
            ViewMenuCollection[2].Image = null;
            ViewMenuCollection[3].Image = null;
            ViewMenuCollection[4].Image = null;
            ViewMenuCollection[5].Image = null;

            // Only the first Tools entry is assigned an image here; positions 1 and 2 are left
            // untouched.
            ToolMenuCollection[0].Image = ImageManager.Tools;

            HelpMenuCollection[0].Image = ImageManager.Help;
            HelpMenuCollection[1].Image = null;
            HelpMenuCollection[2].Image = null;
            HelpMenuCollection[3].Image = null;            
        }

        //--- Attributes ---
        public MenuControl MAINMenu
        {
            // Returns the live control, so callers that change Enabled or Visible on its commands
            // change the menu the user sees.
            get { return MainMenu; }
        }

        //--- Methods ---
        public void CreateAllMenus()
        {
            // The top-level commands are added first, because the caption lookups below can only
            // find commands that are already in the collection. Each call adds every array again,
            // so this runs once per instance.
            this.MainMenu.MenuCommands.AddRange(this.mainMenusCollection);

            this.MainMenu.MenuCommands["&File"].MenuCommands.AddRange(this.FileMenuCollection);
            this.MainMenu.MenuCommands["&Edit"].MenuCommands.AddRange(this.EditMenuCollection);
            this.MainMenu.MenuCommands["&View"].MenuCommands.AddRange(this.ViewMenuCollection);
            this.MainMenu.MenuCommands["&Tools"].MenuCommands.AddRange(this.ToolMenuCollection);
            this.MainMenu.MenuCommands["&Help"].MenuCommands.AddRange(this.HelpMenuCollection);
        }

        //--- MAIN FILE MENU EVENT DELEGATES ---
        private static void NewProcedure(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Like every handler wired in the field initializers, this one is static, because a C#
        /// field initializer cannot refer to an instance method. The handlers therefore reach
        /// application state only through MainClass's static members.
        /// </summary>
        private static void Exit(object sender, EventArgs e)
        {
            // Passes a fresh, uncancelled CancelEventArgs to MainClass.onExit and does not read
            // its Cancel flag afterwards.
            MainClass.onExit(new object(), new System.ComponentModel.CancelEventArgs());
        }

        /// <summary>
        /// Shows the connection dialog modally over the main form. A Cancel result returns before
        /// anything is enabled or any server is set.
        /// </summary>
        private static void OpenProfile(object sender, EventArgs e)
        {
            MainClass.CP.ShowDialog(MainClass.MainFormObj);

            if (MainClass.CP.DialogResult == DialogResult.Cancel)
                return;

            // ENABLE ALL THE NECESSERALY PANELS
            MainClass.DBExplorer.DATABaseExplorer.Enabled = true;
            MainClass.MainToolBar.ToolBar.Enabled = true;
            MainClass.TWM.TABBEDGroup.Enabled = true;

            // By File index, 3 is New Procedure, 5 is Save and 6 is Save All; Tools index 2 below
            // is Generate Connection Class. These numbers count separators, so they follow the
            // array layouts in the field initializers.
            MainClass.MainMenu.MAINMenu.MenuCommands["&File"].MenuCommands[3].Enabled = true;
            MainClass.MainMenu.MAINMenu.MenuCommands["&File"].MenuCommands[5].Enabled = true;
            MainClass.MainMenu.MAINMenu.MenuCommands["&File"].MenuCommands[6].Enabled = true;

            // The Edit menu is made visible as a whole rather than item by item.
            MainClass.MainMenu.MAINMenu.MenuCommands["&Edit"].Visible = true;
            MainClass.MainMenu.MAINMenu.MenuCommands["&Tools"].MenuCommands[2].Enabled = true;

            // OPEN AND SAVE CONNECTION
            MainClass.BUT.setServer(MainClass.CP.serverName, MainClass.CP.userName, MainClass.CP.password, MainClass.CP.trustedConnection);

            // After setServer has handed the dialog's server, user, password and
            // trusted-connection values to BUT, the explorer's system-objects checkbox picks which
            // tree builder fills tvDatabaseExplorer.
            if (MainClass.DBExplorer.DATABaseExplorer.chkSystemObjects.Checked)
                MainClass.BUT.BuildUpTree(MainClass.DBExplorer.DATABaseExplorer.tvDatabaseExplorer);
            else
                MainClass.BUT.BuildUpTreeNoSystem(MainClass.DBExplorer.DATABaseExplorer.tvDatabaseExplorer);

            // GET ALL THE COMBOBOX DATA
            MainClass.PM.clb = MainClass.DBExplorer.DATABaseExplorer.clstAttributes;
            MainClass.DBExplorer.DATABaseExplorer.Enabled = true;
        }

        /// <summary>
        /// Saves the selected tab of the active leaf. In the procedure leaf it goes either to a
        /// .SQL file or to the server, depending on a prompt; in any other leaf it goes to a .cs
        /// file.
        /// </summary>
        private static void Save(object sender, EventArgs e)
        {
            int i;
            
            // Acts only when MainClass holds a procedure name or a table name; with both empty,
            // nothing happens and no message is shown.
            if (MainClass.StoredProcedureName != "" || MainClass.TableName != "")
            {
                try
                {
                    // Finds the first selected tab. If none is selected, the loop ends with i
                    // equal to Count, which the range check below rejects. Any exception while
                    // reading the active leaf is reported and sets i to -1, which the same check
                    // also rejects.
                    for (i = 0; i < MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages.Count; i++)
                    {
                        if (MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages[i].Selected)
                            break;
                    }
                }
                catch (System.Exception ee) 
                {
                    MessageBox.Show("Error: Nothing to Save");
                    i = -1;
                }

                #region\\ Saving .SQL & .CS files \\\\\\\
                if (i >= 0 && i < MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages.Count)
                {
                    // A reference comparison with the procedure leaf decides between saving SQL
                    // and saving a C# file.
                    if (MainClass.TWM.TABBEDGroup.ActiveLeaf == MainClass.TWM.TLProcedure)
                    {
                        frmSavePrompt ff = new frmSavePrompt();

                        ff.lblDatabase.Text = MainClass.DatabaseName;

                        // The prompt shows the current database name. Cancel stops, OK leads to a
                        // local .SQL file, and any other result saves to the server in the else
                        // branch.
                        ff.ShowDialog();
                        ff.Dispose();

                        if (ff.DialogResult == DialogResult.Cancel)
                            return;

                        if (ff.DialogResult == DialogResult.OK)
                        {
                            SaveFileDialog sfd = new SaveFileDialog();

                            // Without an opened procedure, the name is built from the table and
                            // the tab title: table Orders with tab Insert gives sp_Orders_Insert.
                            // With an opened procedure, its own name is used.
                            if (MainClass.StoredProcedureName == "")
                                sfd.FileName = "sp_" + MainClass.TableName + "_" + MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages[i].Title;
                            else
                                sfd.FileName = MainClass.StoredProcedureName;

                            sfd.Filter = "SQL Files(*.SQL)|*.SQL";
                            // AddExtension lets the dialog append the filter's extension when the
                            // typed name has none.
                            sfd.AddExtension = true;

                            if (sfd.ShowDialog() == DialogResult.OK)
                            {
                                ((Editor)MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages[i].Control).txtEditingArea.SaveFile(sfd.FileName);
                            }
                        }
                        else
                        {
                            // SAVE STORED PROCEDURE TO DB SERVER
                            try
                            {
                                // A new SMO object is created first. It is replaced by the
                                // server's copy when a procedure is open, found through DataBaseID
                                // and ProcedureID.
                                Microsoft.SqlServer.Management.Smo.StoredProcedure sp = new Microsoft.SqlServer.Management.Smo.StoredProcedure();

                                // An opened procedure takes the edited text itself, so that Alter saves it.
                                if (MainClass.StoredProcedureName != "")
                                    sp = MainClass.BUT.server.Databases.ItemById(MainClass.DataBaseID).StoredProcedures.ItemById(MainClass.ProcedureID);

                                sp.TextBody = ((Editor)MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages[i].Control).txtEditingArea.Text;

                                // A new procedure is added to the database's StoredProcedures
                                // collection, while an opened one is altered in place. The success
                                // message appears only if neither call threw.
                                if (MainClass.StoredProcedureName == "")
                                    MainClass.BUT.server.Databases.ItemById(MainClass.DataBaseID).StoredProcedures.Add(sp);
                                else
                                    sp.Alter();

                                MessageBox.Show("Stored procedure saved successfully!");
                            }
                            catch (System.Runtime.InteropServices.COMException eee)
                            {
                                // COM errors and all other exceptions are both shown in a message
                                // box, and the method then ends.
                                MessageBox.Show("Error: " + eee.Message);
                            }
                            catch (System.Exception eee)
                            {
                                MessageBox.Show("Error: " + eee.Message);
                            }
                        }
                    }
                    else
                    {
                        SaveFileDialog sfd = new SaveFileDialog();

                        // For non-procedure tabs, the name comes from the table name passed
                        // through Utility.makeFirstLetterCapital, with frm inserted in front when
                        // the tab title's first four characters are Form. When a procedure is
                        // open, its name is used instead.
                        if (MainClass.StoredProcedureName == "")
                        {
                            sfd.FileName = Utility.makeFirstLetterCapital(MainClass.TableName);

                            if (MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages[i].Title.Substring(0, 4) == "Form")
                                sfd.FileName=sfd.FileName.Insert(0, "frm");
                        }
                        else
                            sfd.FileName = MainClass.StoredProcedureName;

                        sfd.Filter = "C# Class Files(*.cs)|*.cs";
                        sfd.AddExtension = true;

                        if (sfd.ShowDialog() == DialogResult.OK)
                            ((Editor)MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages[i].Control).txtEditingArea.SaveFile(sfd.FileName);
                    }
                }
                #endregion
            }
        }

        private static void Search(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Every Edit handler repeats the same lookup. The first selected tab in the active leaf,
        /// which must host an Editor control, receives an ICSharpCode.TextEditor action on its
        /// txtEditingArea.
        /// </summary>
        private static void Delete(object sender, EventArgs e)
        {
            int i;

            for (i = 0; i < MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages.Count; i++)
            {
                if (MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages[i].Selected)
                    break;
            }

            // i >= 0 always holds here because the loop starts at 0. The upper bound is what skips
            // the action when no tab is selected.
            if (i >= 0 && i < MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages.Count)
                (new Delete()).Execute(((Editor)MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages[i].Control).txtEditingArea);
        }

        /// <summary>
        /// Same selected-tab lookup as Delete, running the Cut action.
        /// </summary>
        private static void Cut(object sender, EventArgs e)
        {
            int i;

            for (i = 0; i < MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages.Count; i++)
            {
                if (MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages[i].Selected)
                    break;
            }

            if (i >= 0 && i < MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages.Count)
                (new Cut()).Execute(((Editor)MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages[i].Control).txtEditingArea);
        }

        /// <summary>
        /// Same lookup, running SelectWholeDocument on the editor.
        /// </summary>
        private static void SelectAll(object sender, EventArgs e)
        {
            int i;

            for (i = 0; i < MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages.Count; i++)
            {
                if (MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages[i].Selected)
                    break;
            }

            if (i >= 0 && i < MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages.Count)
                (new SelectWholeDocument()).Execute(((Editor)MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages[i].Control).txtEditingArea);
        }

        /// <summary>
        /// Same lookup, running the Copy action.
        /// </summary>
        private static void Copy(object sender, EventArgs e)
        {
            int i;

            for (i = 0; i < MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages.Count; i++)
            {
                if (MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages[i].Selected)
                    break;
            }

            if (i >= 0 && i < MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages.Count)
                (new Copy()).Execute(((Editor)MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages[i].Control).txtEditingArea);
        }

        /// <summary>
        /// Same lookup, running the Paste action.
        /// </summary>
        private static void Paste(object sender, EventArgs e)
        {
            int i;

            for (i = 0; i < MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages.Count; i++)
            {
                if (MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages[i].Selected)
                    break;
            }

            if (i >= 0 && i < MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages.Count)
                (new Paste()).Execute(((Editor)MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages[i].Control).txtEditingArea);
        }

        /// <summary>
        /// Same lookup, running the Undo action on the editor's own history.
        /// </summary>
        private static void Undo(object sender, EventArgs e)
        {
            int i;

            for (i = 0; i < MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages.Count; i++)
            {
                if (MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages[i].Selected)
                    break;
            }

            if (i >= 0 && i < MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages.Count)
                (new Undo()).Execute(((Editor)MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages[i].Control).txtEditingArea);
        }

        /// <summary>
        /// Same lookup, running the Redo action.
        /// </summary>
        private static void Redo(object sender, EventArgs e)
        {
            int i;

            for (i = 0; i < MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages.Count; i++)
            {
                if (MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages[i].Selected)
                    break;
            }


            if (i >= 0 && i < MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages.Count)
                (new Redo()).Execute(((Editor)MainClass.TWM.TABBEDGroup.ActiveLeaf.TabPages[i].Control).txtEditingArea);
        }

        /// <summary>
        /// Calls ShowAllContents on the explorer's docking manager.
        /// </summary>
        private static void ShowExplorer(object sender, EventArgs e)
        {
            MainClass.DBExplorer.DOCKINGManager.ShowAllContents();
        }

        /// <summary>
        /// This handler and the two that follow show the group control of the matching tabbed leaf
        /// held by MainClass.TWM.
        /// </summary>
        private static void ShowProcedureViewer(object sender, EventArgs e)
        {
            MainClass.TWM.TLProcedure.GroupControl.Show();
        }

        private static void ShowSourceViewer(object sender, EventArgs e)
        {
            MainClass.TWM.TLFunction.GroupControl.Show();
        }

        private static void ShowSourceCallViewer(object sender, EventArgs e)
        {
            MainClass.TWM.TLFunctionCall.GroupControl.Show();
        }



        // CODE GENERATION EVENTS

        private static void GenerateConnectionClass(object sender, EventArgs e)
        {
            // Builds the generated class line by line, with tabs for indentation. Its namespace is
            // the current database name, so database Shop gives namespace Shop. Its connection
            // string joins the server name, user name and password read from BUT with the database
            // name, so it reflects whatever BUT holds when the item is clicked.
            string[] bp = {
							  "using System;",
							  "using System.Data.SqlClient;",
			                  "",
							  "namespace " + MainClass.DatabaseName,
							  "{",
							  "",
							  "\tpublic class DatabaseConnection",
							  "\t{",
			                  "\t\tSqlConnection con;",
			                  "\t\tstring connectionString;",
			                  "",
			                  "\t\tpublic DatabaseConnection()",
							  "\t\t{",
			                  "",
			                  "\t\t\tthis.connectionString=\"server=" + MainClass.BUT.serverName + "; uid=" + MainClass.BUT.userName + "; pwd=" + MainClass.BUT.password  + "; database=" + MainClass.DatabaseName + "\";",
			                  "\t\t\tcon=new SqlConnection(this.connectionString);",
							  "\t\t}",
			                  "",
			                  "\t\tpublic SqlConnection getConnection()",
			                  "\t\t{",
			                  "\t\t\treturn con;",
			                  "\t\t}",
			                  "",
			                  "\t\tpublic SqlConnection DBConnection",
			                  "\t\t{",
			                  "\t\t\tget",
			                  "\t\t\t{",
			                  "\t\t\treturn con;",
			                  "\t\t\t}",
			                  "\t\t}",
			                  "",
			                  "\t\tpublic void OpenConnection()",
			                  "\t\t{",
			                  "\t\t\tcon.Open();",
			                  "\t\t}",
			                  "",
							  "\t\tpublic void CloseConnection()",
			                  "\t\t{",
			                  "\t\t\tcon.Close();",
			                  "\t\t}",
			                  "\t}",
							  "}"
						  } ;

            // The dialog suggests DatabaseConnection as the file name and filters on .cs files.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = "DatabaseConnection";
            sfd.Filter = "CSharp Class Files(*.cs)|*.cs";

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                // File.CreateText creates the file or overwrites an existing one. Each line is
                // then written and flushed in turn before the writer is closed.
                System.IO.StreamWriter sw = System.IO.File.CreateText(sfd.FileName);

                for (int i = 0; i < bp.Length; i++)
                {
                    sw.WriteLine(bp[i]);
                    sw.Flush();
                }

                sw.Close();
            }

        }

        private void GenerateDataValuePairClass(object sender, EventArgs e)
        {

        }

        // HELP MENU EVENTS
        private static void OpenFormAbout(object sender, EventArgs e)
        {
            // Shows the About form modally over the application.
            frmAbout fb = new frmAbout();
            fb.ShowDialog();
        }
    }
}
