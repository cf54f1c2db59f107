// Stand-in for ICSharpCode.TextEditor.Actions (no registry serves it): the editing commands the
// program runs on a TextAreaControl, each acting on that editor's text.
namespace ICSharpCode.TextEditor.Actions
{
	public abstract class EditAction
	{
		public abstract void Execute(TextAreaControl textArea);
	}

	public class Cut : EditAction
	{
		public override void Execute(TextAreaControl textArea) { textArea.TextAreaPainter.Cut(); }
	}

	public class Copy : EditAction
	{
		public override void Execute(TextAreaControl textArea) { textArea.TextAreaPainter.Copy(); }
	}

	public class Paste : EditAction
	{
		public override void Execute(TextAreaControl textArea) { textArea.TextAreaPainter.Paste(); }
	}

	public class Undo : EditAction
	{
		public override void Execute(TextAreaControl textArea) { textArea.TextAreaPainter.Undo(); }
	}

	public class Redo : EditAction
	{
		public override void Execute(TextAreaControl textArea) { textArea.TextAreaPainter.Redo(); }
	}

	public class SelectWholeDocument : EditAction
	{
		public override void Execute(TextAreaControl textArea) { textArea.TextAreaPainter.SelectAll(); }
	}

	/// <summary>
	/// Deletes the selection, or the character after the caret when nothing is selected.
	/// </summary>
	public class Delete : EditAction
	{
		public override void Execute(TextAreaControl textArea)
		{
			TextAreaPainter painter = textArea.TextAreaPainter;
			if (painter.SelectionLength == 0 && painter.SelectionStart < painter.TextLength)
				painter.SelectionLength = 1;
			painter.SelectedText = "";
		}
	}
}
