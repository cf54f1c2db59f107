using System;
using System.Windows.Forms;
using Crownwood.Magic.Controls;
using SQLAndCSharp.Source.GUI.Controls;

namespace SQLAndCSharp.Source.GUI.Classes
{
	/// <summary>
	/// The three viewers, each a leaf of TABBEDGroup whose pages hold an Editor. Pages 0-4 of each
	/// leaf hold the table output (select, search, insert, update, delete); the pages after them
	/// keep the indexes that MainClass uses while those five are hidden.
	/// </summary>
	public class TabbedWindowManager
	{
		public TabbedGroups TABBEDGroup;
		public TabGroupLeaf TLProcedure, TLFunction, TLFunctionCall;
		public Editor Pselect, Psearch, Pinsert, Pupdate, Pdelete, SPOpen;
		public Editor Fselect, Fsearch, Finsert, Fupdate, Fdelete, ClassCode, SPFOpen;
		public Editor FCselect, FCsearch, FCinsert, FCupdate, FCdelete, SPFCOpen, SPFCInstructions;
		/// <summary>
		/// Set by MainClass before init(), which gives it to every editor.
		/// </summary>
		public ContextMenu contextMenu;

		public TabbedWindowManager()
		{
			TABBEDGroup = new TabbedGroups();
			TLProcedure = TABBEDGroup.AddNewLeaf("Procedure Viewer");
			TLFunction = TABBEDGroup.AddNewLeaf("Function Source Viewer");
			TLFunctionCall = TABBEDGroup.AddNewLeaf("Function Call Source Viewer");
			Pselect = AddPage(TLProcedure, "Select");
			Psearch = AddPage(TLProcedure, "Search");
			Pinsert = AddPage(TLProcedure, "Insert");
			Pupdate = AddPage(TLProcedure, "Update");
			Pdelete = AddPage(TLProcedure, "Delete");
			SPOpen = AddPage(TLProcedure, "");
			Fselect = AddPage(TLFunction, "Select");
			Fsearch = AddPage(TLFunction, "Search");
			Finsert = AddPage(TLFunction, "Insert");
			Fupdate = AddPage(TLFunction, "Update");
			Fdelete = AddPage(TLFunction, "Delete");
			ClassCode = AddPage(TLFunction, "");
			SPFOpen = AddPage(TLFunction, "");
			FCselect = AddPage(TLFunctionCall, "Select");
			FCsearch = AddPage(TLFunctionCall, "Search");
			FCinsert = AddPage(TLFunctionCall, "Insert");
			FCupdate = AddPage(TLFunctionCall, "Update");
			FCdelete = AddPage(TLFunctionCall, "Delete");
			SPFCOpen = AddPage(TLFunctionCall, "");
			SPFCInstructions = AddPage(TLFunctionCall, "");
		}

		private Editor AddPage(TabGroupLeaf leaf, string title)
		{
			Editor editor = new Editor();
			leaf.TabPages.Add(new Crownwood.Magic.Controls.TabPage(title, editor));
			return editor;
		}

		public void init()
		{
			foreach (TabGroupLeaf leaf in new TabGroupLeaf[] { TLProcedure, TLFunction, TLFunctionCall })
				for (int i = 0; i < leaf.TabPages.Count; i++)
					((Editor)leaf.TabPages[i].Control).txtEditingArea.ContextMenu = contextMenu;
		}

		public void hideProcedures()
		{
			setProceduresHidden(true);
		}

		public void showProcedures()
		{
			setProceduresHidden(false);
		}

		private void setProceduresHidden(bool hidden)
		{
			for (int i = 0; i < 5; i++)
			{
				TLProcedure.TabPages[i].Hidden = hidden;
				TLFunction.TabPages[i].Hidden = hidden;
				TLFunctionCall.TabPages[i].Hidden = hidden;
			}
		}
	}
}
