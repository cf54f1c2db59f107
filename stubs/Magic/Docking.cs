// Stand-in for Crownwood.Magic.Docking (no registry serves it): windows docked at the side of a
// form, each under a caption bar whose close button hides it, with only the members that the
// program calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.Magic.Docking
{
	/// <summary>
	/// A window under a caption bar; the bar's close button hides it.
	/// </summary>
	internal class CaptionPanel : Panel
	{
		public CaptionPanel(string title, Control body)
		{
			Panel bar = new Panel();
			Label caption = new Label();
			Button close = new Button();
			bar.Dock = DockStyle.Top;
			bar.Height = 20;
			bar.BackColor = SystemColors.ActiveCaption;
			caption.Text = title;
			caption.ForeColor = SystemColors.ActiveCaptionText;
			caption.Dock = DockStyle.Fill;
			caption.TextAlign = ContentAlignment.MiddleLeft;
			close.Text = "x";
			close.Width = 20;
			close.BackColor = SystemColors.Control;
			close.Font = new Font(FontFamily.GenericSansSerif, 6F);
			close.Dock = DockStyle.Right;
			close.Click += delegate { this.Hide(); };
			bar.Controls.Add(caption);
			bar.Controls.Add(close);
			body.Dock = DockStyle.Fill;
			this.Controls.Add(body);
			this.Controls.Add(bar);
		}
	}

	public class DockingManager
	{
		private Control host;
		private List<Control> contents = new List<Control>();

		public DockingManager(Control host)
		{
			this.host = host;
		}

		/// <summary>
		/// Docked windows go inside this control, so it stays at the form's edge.
		/// </summary>
		public Control OuterControl { get; set; }

		/// <summary>
		/// Docks the control at the left of the host, under a caption bar, with a splitter beside it.
		/// </summary>
		public void AddContent(Control control, string title)
		{
			CaptionPanel content = new CaptionPanel(title, control);
			Splitter splitter = new Splitter();
			content.Dock = DockStyle.Left;
			content.Width = control.Width;
			splitter.Dock = DockStyle.Left;
			content.VisibleChanged += delegate { splitter.Visible = content.Visible; };
			this.host.Controls.Add(content);
			if (this.OuterControl != null)
				this.host.Controls.SetChildIndex(content, this.host.Controls.GetChildIndex(this.OuterControl));
			this.host.Controls.Add(splitter);
			this.host.Controls.SetChildIndex(splitter, this.host.Controls.GetChildIndex(content));
			this.contents.Add(content);
		}

		/// <summary>
		/// Shows again each docked window that the user closed.
		/// </summary>
		public void ShowAllContents()
		{
			foreach (Control content in this.contents)
				content.Show();
		}
	}
}
