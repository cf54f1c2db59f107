// Stand-in for ICSharpCode.TextEditor (no registry serves it): a text editing control built on a
// Windows Forms RichTextBox, with only the members that the program calls.
using System.IO;
using System.Windows.Forms;

namespace ICSharpCode.TextEditor
{
	/// <summary>
	/// The inner control that takes the keyboard and holds the text.
	/// </summary>
	public class TextAreaPainter : RichTextBox
	{
		public TextAreaPainter()
		{
			this.AcceptsTab = true;
			this.WordWrap = false;
			this.DetectUrls = false;
			this.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
		}
	}

	public class TextAreaControl : UserControl
	{
		private TextAreaPainter painter;

		public TextAreaControl()
		{
			this.painter = new TextAreaPainter();
			this.painter.Dock = DockStyle.Fill;
			this.Controls.Add(this.painter);
		}

		public TextAreaPainter TextAreaPainter
		{
			get { return this.painter; }
		}

		public override string Text
		{
			get { return this.painter.Text; }
			set { this.painter.Text = value; }
		}

		public override ContextMenu ContextMenu
		{
			get { return this.painter.ContextMenu; }
			set { this.painter.ContextMenu = value; }
		}

		public bool EnableFolding { get; set; }
		public bool ShowInvalidLines { get; set; }
		public int ScrollMarginHeight { get; set; }

		public void SaveFile(string fileName)
		{
			File.WriteAllText(fileName, this.Text);
		}
	}
}
