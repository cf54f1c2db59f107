/*
 * Builds the main toolbar and the editors' shared context menu. Each entry is mapped to a menu
 * caption and an item position, and RunMenuCommand replays it as a click on the main menu. The
 * constructor fills the context menu. CreateMainToolBar reads the ImageManager images when it
 * runs, so ImageManager.Init has to be called first.
 */
using System;
using System.Windows.Forms;
using SQLAndCSharp.Source.App.Classes;

namespace SQLAndCSharp.Source.GUI.Classes
{
	/// <summary>
	/// The toolbar and the editors' context menu; each entry runs a command of the main menu.
	/// </summary>
	public class MainToolBarManager
	{
		public ToolBar ToolBar = new ToolBar();
		public ContextMenu MainContextMenu = new ContextMenu();
		private ImageList toolBarImages = new ImageList();

		public MainToolBarManager()
		{
			// Cut, Copy, Paste, Delete and Select All of the Edit menu.
			string[] captions = { "Cu&t", "&Copy", "&Paste", "&Delete", "Select &All" };
			// These are item positions within the Edit menu, paired with captions by index, so
			// "Select &All" runs item 8. Reordering that menu changes which command each entry
			// runs.
			int[] commands = { 3, 4, 5, 6, 8 };
			for (int i = 0; i < captions.Length; i++)
			{
				// The for loop shares one i across all iterations, so each delegate needs its own
				// copy. If a delegate captured i, every entry would use the final value of 5 and
				// fall outside commands.
				int index = commands[i];
				MainContextMenu.MenuItems.Add(new MenuItem(captions[i], delegate { RunMenuCommand("&Edit", index); }));
			}
		}

		public ToolBar MAINToolBar
		{
			get { return ToolBar; }
		}

		/// <summary>
		/// Open Profile, Save, Cut, Copy, Paste, Undo and Redo.
		/// </summary>
		public void CreateMainToolBar()
		{
			string[] menus = { "&File", "&File", "&Edit", "&Edit", "&Edit", "&Edit", "&Edit" };
			// The four arrays run in parallel and must keep the same length and order. For
			// example, button 1 shows the Save image and the "Save" tip, and clicking it runs
			// "&File" item 5.
			int[] commands = { 1, 5, 3, 4, 5, 0, 1 };
			string[] tips = { "Open Profile", "Save", "Cut", "Copy", "Paste", "Undo", "Redo" };
			toolBarImages.Images.AddRange(new System.Drawing.Image[] { ImageManager.Open, ImageManager.Save,
				ImageManager.Cut, ImageManager.Copy, ImageManager.Paste, ImageManager.Undo, ImageManager.Redo });
			ToolBar.ImageList = toolBarImages;
			ToolBar.ShowToolTips = true;
			for (int i = 0; i < tips.Length; i++)
			{
				ToolBarButton button = new ToolBarButton();
				// ImageIndex works only because the images were added in the same order as tips.
				button.ImageIndex = i;
				button.ToolTipText = tips[i];
				button.Tag = new object[] { menus[i], commands[i] };
				ToolBar.Buttons.Add(button);
			}
			ToolBar.ButtonClick += new ToolBarButtonClickEventHandler(ToolBar_ButtonClick);
		}

		private void ToolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			object[] command = (object[])e.Button.Tag;
			RunMenuCommand((string)command[0], (int)command[1]);
		}

		private static void RunMenuCommand(string menu, int index)
		{
			// The top-level menu is looked up by its caption, including the ampersand, and the
			// item by its position. MainClass.MainMenu must already be built before any button or
			// menu entry is clicked.
			MainClass.MainMenu.MAINMenu.MenuCommands[menu].MenuCommands[index].PerformClick();
		}
	}
}
