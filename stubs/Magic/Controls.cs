// Stand-in for Crownwood.Magic.Controls (no registry serves it): tabbed groups built on Windows
// Forms TabControls, with only the members that the program calls.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Crownwood.Magic.Docking;

namespace Crownwood.Magic.Controls
{
	/// <summary>
	/// A page of a leaf. A hidden page leaves the leaf's tab strip but keeps its index.
	/// </summary>
	public class TabPage : System.Windows.Forms.TabPage
	{
		private Control control;
		private bool hidden;
		internal TabGroupLeaf Leaf;

		public TabPage(string title, Control control)
		{
			this.Text = title;
			this.control = control;
			control.Dock = DockStyle.Fill;
			this.Controls.Add(control);
		}

		public string Title
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		public Control Control
		{
			get { return this.control; }
		}

		public bool Selected
		{
			get { return !this.hidden && this.Leaf.TabControl.SelectedTab == this; }
			set
			{
				if (value && !this.hidden)
					this.Leaf.TabControl.SelectedTab = this;
			}
		}

		public bool Hidden
		{
			get { return this.hidden; }
			set
			{
				if (value == this.hidden)
					return;
				this.hidden = value;
				this.Leaf.ShowPages();
			}
		}
	}

	/// <summary>
	/// A leaf's pages; a page keeps its index while it is hidden.
	/// </summary>
	public class TabPageCollection
	{
		private List<TabPage> pages = new List<TabPage>();
		private TabGroupLeaf leaf;

		internal TabPageCollection(TabGroupLeaf leaf)
		{
			this.leaf = leaf;
		}

		public TabPage Add(TabPage page)
		{
			page.Leaf = this.leaf;
			this.pages.Add(page);
			this.leaf.TabControl.TabPages.Add(page);
			return page;
		}

		public int Count
		{
			get { return this.pages.Count; }
		}

		public TabPage this[int index]
		{
			get { return this.pages[index]; }
		}
	}

	public class TabGroupLeaf
	{
		internal TabControl TabControl = new TabControl();
		private Control groupControl;
		private TabPageCollection tabPages;

		internal TabGroupLeaf(TabbedGroups group, string title)
		{
			this.tabPages = new TabPageCollection(this);
			this.groupControl = new CaptionPanel(title, this.TabControl);
			this.groupControl.Enter += delegate { group.ActiveLeaf = this; };
			this.TabControl.MouseDown += delegate { group.ActiveLeaf = this; };
		}

		public TabPageCollection TabPages
		{
			get { return this.tabPages; }
		}

		/// <summary>
		/// Puts the pages that are not hidden on the tab strip, in their order, keeping the selection.
		/// </summary>
		internal void ShowPages()
		{
			System.Windows.Forms.TabPage selected = this.TabControl.SelectedTab;
			this.TabControl.TabPages.Clear();
			for (int i = 0; i < this.tabPages.Count; i++)
				if (!this.tabPages[i].Hidden)
					this.TabControl.TabPages.Add(this.tabPages[i]);
			if (selected != null && this.TabControl.TabPages.Contains(selected))
				this.TabControl.SelectedTab = selected;
		}

		/// <summary>
		/// The leaf's window, which the user can close; Show() brings it back.
		/// </summary>
		public Control GroupControl
		{
			get { return this.groupControl; }
		}
	}

	/// <summary>
	/// Holds leaves one above the other; the open ones share its height.
	/// </summary>
	public class TabbedGroups : Panel
	{
		private List<TabGroupLeaf> leaves = new List<TabGroupLeaf>();

		public TabbedGroups()
		{
			this.Dock = DockStyle.Fill;
		}

		/// <summary>
		/// The leaf the user last worked in.
		/// </summary>
		public TabGroupLeaf ActiveLeaf { get; set; }

		public TabGroupLeaf AddNewLeaf(string title)
		{
			TabGroupLeaf leaf = new TabGroupLeaf(this, title);
			this.leaves.Add(leaf);
			this.Controls.Add(leaf.GroupControl);
			if (this.ActiveLeaf == null)
				this.ActiveLeaf = leaf;
			return leaf;
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			List<Control> open = new List<Control>();
			foreach (TabGroupLeaf leaf in this.leaves)
				if (leaf.GroupControl.Visible)
					open.Add(leaf.GroupControl);
			int top = 0;
			for (int i = 0; i < open.Count; i++)
			{
				int bottom = this.ClientSize.Height * (i + 1) / open.Count;
				open[i].SetBounds(0, top, this.ClientSize.Width, bottom - top);
				top = bottom;
			}
			base.OnLayout(levent);
		}
	}
}
