// Stand-in for Crownwood.Magic.Menus (no registry serves it): a menu bar built on a Windows Forms
// MenuStrip, with only the members that the program calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.Magic.Menus
{
	/// <summary>
	/// A menu entry. "-" is drawn as a separator.
	/// </summary>
	public class MenuCommand
	{
		private ToolStripItem item;
		private bool enabled = true;
		private bool visible = true;
		private MenuCommandCollection menuCommands;

		public MenuCommand(string text)
		{
			if (text == "-")
				this.item = new ToolStripSeparator();
			else
			{
				ToolStripMenuItem menuItem = new ToolStripMenuItem(text);
				this.item = menuItem;
				this.menuCommands = new MenuCommandCollection(menuItem.DropDownItems);
			}
		}

		public MenuCommand(string text, EventHandler clickHandler) : this(text)
		{
			this.item.Click += clickHandler;
		}

		public MenuCommand(string text, Shortcut shortcut) : this(text)
		{
			((ToolStripMenuItem)this.item).ShortcutKeys = (Keys)shortcut;
		}

		public MenuCommand(string text, Shortcut shortcut, EventHandler clickHandler) : this(text, shortcut)
		{
			this.item.Click += clickHandler;
		}

		internal ToolStripItem Item
		{
			get { return this.item; }
		}

		public string Text
		{
			get { return this.item.Text; }
		}

		public Image Image
		{
			get { return this.item.Image; }
			set { this.item.Image = value; }
		}

		public bool Enabled
		{
			get { return this.enabled; }
			set { this.enabled = value; this.item.Enabled = value; }
		}

		public bool Visible
		{
			get { return this.visible; }
			set { this.visible = value; this.item.Visible = value; }
		}

		public MenuCommandCollection MenuCommands
		{
			get { return this.menuCommands; }
		}

		/// <summary>
		/// Runs the entry's click handler, as a click on it does, while it is enabled.
		/// </summary>
		public void PerformClick()
		{
			if (this.enabled)
				this.item.PerformClick();
		}
	}

	public class MenuCommandCollection
	{
		private List<MenuCommand> commands = new List<MenuCommand>();
		private ToolStripItemCollection items;

		internal MenuCommandCollection(ToolStripItemCollection items)
		{
			this.items = items;
		}

		public void AddRange(MenuCommand[] commands)
		{
			foreach (MenuCommand command in commands)
			{
				this.commands.Add(command);
				this.items.Add(command.Item);
			}
		}

		public int Count
		{
			get { return this.commands.Count; }
		}

		public MenuCommand this[int index]
		{
			get { return this.commands[index]; }
		}

		/// <summary>
		/// The first entry with this caption, or null.
		/// </summary>
		public MenuCommand this[string text]
		{
			get { return this.commands.Find(delegate(MenuCommand c) { return c.Text == text; }); }
		}
	}

	/// <summary>
	/// The menu bar, docked at the top of its form.
	/// </summary>
	public class MenuControl : MenuStrip
	{
		private MenuCommandCollection menuCommands;

		public MenuControl()
		{
			this.Dock = DockStyle.Top;
			this.menuCommands = new MenuCommandCollection(this.Items);
		}

		public MenuCommandCollection MenuCommands
		{
			get { return this.menuCommands; }
		}
	}
}
