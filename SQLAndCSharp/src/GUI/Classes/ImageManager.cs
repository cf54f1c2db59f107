using System;
using System.Drawing;
using System.Windows.Forms;

namespace SQLAndCSharp.Source.GUI.Classes
{
	/// <summary>
	/// The toolbar and menu images, cut from the main form's icon strip.
	/// </summary>
	public class ImageManager
	{
		public static Image Open, New, Save, Undo, Redo, Cut, Copy, Paste, Delete, Search, Tools, Help;

		/// <summary>
		/// Cuts the strip into 16x16 images, in the order of the fields above.
		/// </summary>
		public static void Init(PictureBox icons)
		{
			Bitmap strip = new Bitmap(icons.Image);
			Image[] images = new Image[12];
			for (int i = 0; i < images.Length; i++)
				images[i] = strip.Clone(new Rectangle(i * 16, 0, 16, 16), strip.PixelFormat);
			Open = images[0];
			New = images[1];
			Save = images[2];
			Undo = images[3];
			Redo = images[4];
			Cut = images[5];
			Copy = images[6];
			Paste = images[7];
			Delete = images[8];
			Search = images[9];
			Tools = images[10];
			Help = images[11];
		}
	}
}
