// Stand-in for ICSharpCode.TextEditor (no registry serves it): a text editing control built on a
// Windows Forms TextBox with a multi-level undo of its own, with only the members that the program
// calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace ICSharpCode.TextEditor
{
	/// <summary>
	/// The inner control that takes the keyboard and holds the text. Each change can be undone and
	/// redone, back to the text the document was loaded with.
	/// </summary>
	public class TextAreaPainter : TextBox
	{
		private Stack<string> undoTexts = new Stack<string>();
		private Stack<string> redoTexts = new Stack<string>();
		private string lastText = "";
		private bool restoring;

		public TextAreaPainter()
		{
			this.Multiline = true;
			this.AcceptsTab = true;
			this.AcceptsReturn = true;
			this.WordWrap = false;
			this.ScrollBars = ScrollBars.Both;
			this.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
		}

		/// <summary>
		/// Replaces the document; what was there before cannot be undone.
		/// </summary>
		internal void Load(string text)
		{
			Replace(text);
			this.undoTexts.Clear();
			this.redoTexts.Clear();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if (!this.restoring)
			{
				this.undoTexts.Push(this.lastText);
				this.redoTexts.Clear();
			}
			this.lastText = this.Text;
			base.OnTextChanged(e);
		}

		public new void Undo()
		{
			Restore(this.undoTexts, this.redoTexts);
		}

		public void Redo()
		{
			Restore(this.redoTexts, this.undoTexts);
		}

		private void Restore(Stack<string> from, Stack<string> to)
		{
			if (from.Count == 0)
				return;
			to.Push(this.Text);
			Replace(from.Pop());
		}

		private void Replace(string text)
		{
			this.restoring = true;
			this.Text = text;
			this.restoring = false;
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
			set { this.painter.Load(value); }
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
