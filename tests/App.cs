using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using SQLAndCSharp.Source.App.Classes;
using SQLAndCSharp.Source.GUI.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SQLAndCSharp.Tests
{
	/// <summary>
	/// Starts the program as Main does, on a thread of its own, and answers its modal dialogs the
	/// way a user would.
	/// </summary>
	public static class App
	{
		public const string ProfilesKey = "Software\\VellaVio\\SQLAndCSharp\\Profiles";

		/// <summary>
		/// Runs the body on a new STA thread and rethrows what it threw.
		/// </summary>
		public static void Run(Action body)
		{
			Exception failure = null;
			Thread thread = new Thread(delegate()
			{
				try { body(); }
				catch (Exception e) { failure = e; }
				// What a failed test left open goes with its thread.
				foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
					form.Dispose();
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			if (failure != null)
				throw new Exception(failure.Message, failure);
		}

		/// <summary>
		/// Replaces the saved connection profiles with these (value name, profile) pairs.
		/// </summary>
		public static void SaveProfiles(params UserProfile[] profiles)
		{
			Registry.CurrentUser.DeleteSubKeyTree(ProfilesKey, false);
			RegistryKey key = Registry.CurrentUser.CreateSubKey(ProfilesKey);
			foreach (UserProfile profile in profiles)
				key.SetValue(profile.keyName, profile.ToString());
			key.Flush();
		}

		/// <summary>
		/// new MainClass() and its init(), with the Connection Profiles dialog answered by answer.
		/// </summary>
		public static void Start(Action<frmConnectionProfiles> answer)
		{
			MainClass program = new MainClass();
			WhenShown<frmConnectionProfiles>(answer);
			typeof(MainClass).GetMethod("init", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(program, null);
		}

		/// <summary>
		/// Starts the program and connects with the first saved profile.
		/// </summary>
		public static void StartConnected()
		{
			Start(delegate(frmConnectionProfiles profiles) { Click(profiles, "btnOk"); });
		}

		/// <summary>
		/// Starts the program connected with the tests' profile and selects the explorer's node at
		/// this path.
		/// </summary>
		public static void StartAndSelect(params string[] path)
		{
			TestDatabase.SaveProfile();
			StartConnected();
			Select(Node(path));
		}

		/// <summary>
		/// Closes the program as File > Exit does.
		/// </summary>
		public static void Exit()
		{
			Menu("&File", 8).PerformClick();
			Application.DoEvents();
		}

		public static Crownwood.Magic.Menus.MenuCommand Menu(string menu, int index)
		{
			return MainClass.MainMenu.MAINMenu.MenuCommands[menu].MenuCommands[index];
		}

		/// <summary>
		/// Calls answer with the first open form of type T, once it is shown.
		/// </summary>
		public static void WhenShown<T>(Action<T> answer) where T : Form
		{
			WhenShown<T>(form => true, answer);
		}

		private static void WhenShown<T>(Func<T, bool> match, Action<T> answer) where T : Form
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
					if (form is T && form.Visible && match((T)form))
					{
						timer.Stop();
						answer((T)form);
						return;
					}
			};
			timer.Start();
		}

		/// <summary>
		/// Answers the next message box with OK and returns a function that gives its text.
		/// </summary>
		public static Func<string> WhenMessageShown()
		{
			string text = null;
			WhenShown<Form>(form => form.GetType().Name == "MessageBoxForm", delegate(Form form)
			{
				text = (string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				form.Close();
			});
			return delegate { return text; };
		}

		/// <summary>
		/// A field of the object's class or of a class it derives from.
		/// </summary>
		public static T Field<T>(object owner, string name)
		{
			for (Type type = owner.GetType(); ; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
				if (field != null)
					return (T)field.GetValue(owner);
			}
		}

		/// <summary>
		/// Answers the next file dialog: types the path that choose gives for the file name the
		/// dialog proposes, and clicks Save.
		/// </summary>
		public static void WhenFileDialogShown(Func<string, string> choose)
		{
			WhenShown<Form>(form => form.GetType().Name == "DialogForm", delegate(Form form)
			{
				FileDialog dialog = Field<FileDialog>(form, "owner");
				ComboBox fileName = Field<ComboBox>(dialog, "fileNameComboBox");
				fileName.Text = choose(fileName.Text);
				Field<Button>(dialog, "openSaveButton").PerformClick();
			});
		}

		/// <summary>
		/// Puts the caret in the editor, as a click in it does, which makes its viewer the active one.
		/// </summary>
		public static void WorkIn(SQLAndCSharp.Source.GUI.Controls.Editor editor)
		{
			editor.txtEditingArea.TextAreaPainter.Focus();
			Application.DoEvents();
		}

		public static void Click(object form, string button)
		{
			Field<Button>(form, button).PerformClick();
		}

		/// <summary>
		/// Raises a control's event as the user's action does, e.g. Raise(link, "OnClick", EventArgs.Empty).
		/// </summary>
		public static void Raise(Control control, string method, EventArgs e)
		{
			control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null)
				.Invoke(control, new object[] { e });
		}

		/// <summary>
		/// The explorer's node at this path of texts below the server node, or null.
		/// </summary>
		public static TreeNode Node(params string[] path)
		{
			TreeNode node = MainClass.DBExplorer.DATABaseExplorer.tvDatabaseExplorer.Nodes[0];
			foreach (string text in path)
			{
				TreeNode found = null;
				foreach (TreeNode child in node.Nodes)
					if (child.Text == text)
						found = child;
				if (found == null)
					return null;
				node = found;
			}
			return node;
		}

		/// <summary>
		/// Selects the node as a click on it does.
		/// </summary>
		public static void Select(TreeNode node)
		{
			MainClass.DBExplorer.DATABaseExplorer.tvDatabaseExplorer.SelectedNode = node;
			Application.DoEvents();
		}
	}
}
