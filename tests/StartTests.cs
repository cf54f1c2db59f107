/*
 * Starts the whole application inside App.Run and checks that the Connection Profiles dialog opens
 * while the main window is visible and owns it. It then checks that the menus, toolbar, database
 * explorer and tabbed viewers are attached to that window, and that App.Exit hides it.
 */
using System.Linq;
using System.Windows.Forms;
using SQLAndCSharp.Source.App.Classes;
using Xunit;

namespace SQLAndCSharp.Tests
{
	public class StartTests
	{
		/// <summary>
		/// The main window with its menus, toolbar, explorer and viewers, under the Connection
		/// Profiles dialog.
		/// </summary>
		[Fact]
		public void StartShowsTheMainWindowUnderTheConnectionProfilesDialog()
		{
			App.Run(delegate
			{
				App.SaveProfiles();
				bool profilesShown = false;
				App.Start(delegate(SQLAndCSharp.Source.GUI.Forms.frmConnectionProfiles profiles)
				{
					// The check is taken inside the callback while the dialog is still open, and
					// cancelling afterwards closes it.
					profilesShown = profiles.Visible && profiles.Owner == MainClass.MainFormObj && MainClass.MainFormObj.Visible;
					profiles.CancelButton.PerformClick();
				});
				// profilesShown stays false if the callback never ran, so this also proves the
				// dialog appeared.
				Assert.True(profilesShown);
				Form main = MainClass.MainFormObj;
				Crownwood.Magic.Menus.MenuCommandCollection menus = MainClass.MainMenu.MAINMenu.MenuCommands;
				// The texts are compared in order, including the & before each access key.
				Assert.Equal(new[] { "&File", "&Edit", "&View", "&Tools", "&Help" },
					Enumerable.Range(0, menus.Count).Select(i => menus[i].Text));
				Assert.Same(main, MainClass.MainMenu.MAINMenu.Parent);
				Assert.Same(main, MainClass.MainToolBar.ToolBar.Parent);
				Assert.Equal(7, MainClass.MainToolBar.ToolBar.Buttons.Count);
				// FindForm walks up through any containers, unlike the Parent checks on the other
				// controls.
				Assert.Same(main, MainClass.DBExplorer.DATABaseExplorer.FindForm());
				Assert.True(MainClass.DBExplorer.DATABaseExplorer.Visible);
				Assert.Same(main, MainClass.TWM.TABBEDGroup.Parent);
				Assert.True(MainClass.TWM.TLProcedure.GroupControl.Visible);
				Assert.True(MainClass.TWM.TLFunction.GroupControl.Visible);
				Assert.True(MainClass.TWM.TLFunctionCall.GroupControl.Visible);
				App.Exit();
				Assert.False(main.Visible);
			});
		}
	}
}
