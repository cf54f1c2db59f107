using System;
using System.Windows.Forms;
using Crownwood.Magic.Docking;
using SQLAndCSharp.Source.GUI.Controls;

namespace SQLAndCSharp.Source.GUI.Classes
{
	/// <summary>
	/// Docks the Database Explorer at the left of the main form.
	/// </summary>
	public class DBExplorerDocking
	{
		private DockingManager DockingManager;
		public DatabaseExplorer DATABaseExplorer = new DatabaseExplorer();

		public DBExplorerDocking(Form mainForm)
		{
			DockingManager = new DockingManager(mainForm);
		}

		public DockingManager DOCKINGManager
		{
			get { return DockingManager; }
		}

		/// <summary>
		/// The docked windows go inside this control, so it and the controls outside it stay at the
		/// form's edge.
		/// </summary>
		public void SetOuterControl(Control outer)
		{
			DockingManager.OuterControl = outer;
		}

		public void show()
		{
			DockingManager.AddContent(DATABaseExplorer, "Database Explorer");
		}
	}
}
