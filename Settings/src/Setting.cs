/*
 * Stores and retrieves named string settings in Setting.xml beside the executable, where each
 * child of the root element holds a "name" attribute and its text is the value. The constructor
 * loads the file once; Save and Read scan the root's children for the first matching name, Save
 * writes the whole document back, and failures are reported through Error.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
namespace Settings
{
	public class Setting
	{
		XmlDataDocument doc;
		XmlNode root;
		bool ErrorLoad;
		string mError;
		public Setting()
		{
			if(!File.Exists(Application.StartupPath + "\\Setting.xml"))
			{
				mError = "The Setting.xml does not appear in the application folder";
				// Once set, every Save call returns false at once.
				ErrorLoad = true;
			}
			else
			{
				doc = new XmlDataDocument();
				doc.XmlResolver = null;
				doc.Load(Application.StartupPath + "\\Setting.xml");
				root = doc.DocumentElement;	
			}
		}
		public string Error
		{
			get{return mError;}
		}
		public bool Save(string Name, string Value)
		{
			if(ErrorLoad)
				return false;
			else
			{
				int i = 0;
				try
				{
					// A child without a "name" attribute throws here, ending the search through
					// the catch.
					for(;i != root.ChildNodes.Count; i++)
						if(root.ChildNodes[i].Attributes["name"].Value == Name)
						{
                            root.ChildNodes[i].InnerText = Value;
                            doc.Save(Application.StartupPath + "\\Setting.xml");
							return true;
						}
					mError = "The property '" + Name + "' was not found.";
					return false;
				}
				catch(Exception ex)
				{
					mError = ex.Message;
					return false;
				}
			}
		}
		public string Read(string Name)
		{
			int i = 0;
			try
			{
				for(;i != root.ChildNodes.Count; i++)
					if(root.ChildNodes[i].Attributes["name"].Value == Name)
						return root.ChildNodes[i].InnerText;
				// Null here means no match, and Error is left unchanged, unlike Save.
				return null;
			}
			catch(Exception ex)
			{
				mError = ex.Message;
				return null;
			}
		}
	}
}
