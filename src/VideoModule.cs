/*
 * Holds the ordered list of extra video directories shared by the browser and the configuration
 * panel. Create registers a browser, and GetConfigTreeNode hands out a settings page. The list is
 * persisted as an XML-serialized StringCollection. UpdateSettings raises SettingsChanged so
 * subscribers reload from the list.
 */
using System.Xml;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Collections.Specialized;
using System.Xml.Serialization;


namespace EvraLix.FlipShow
{
	public class VideoModule : IModule
	{
		private StringCollection mDirectories = new StringCollection();

		public VideoModule()
		{
		}
		
		#region IModule Members
		public void Create( FlipShow vApp)
		{
			vApp.SlideBrowsers.Add(new VideoBrowser(vApp, this));
		}

		public TreeNode GetConfigTreeNode()
		{
			TreeNode lNode = new TreeNode("Videos");
			// A new panel is built on each call and carried in the node's Tag.
			lNode.Tag = new VideoConfigPanel(this);
			return lNode;
		}

		public void SetDefaultConfig()
		{
			mDirectories.Clear();
		}
		#endregion

		public void ClearDirectoryList()
		{
			mDirectories.Clear();
		}

		public void AddDirectory( string vDirectory)
		{
			mDirectories.Add(vDirectory);
		}

		public string GetDirectory( int vIndex)
		{
			// Returns a copy of the stored string.
			return string.Copy(mDirectories[vIndex]);
		}

		public void WriteSettings(XmlWriter vWriter)
		{
			XmlSerializer lSerializer = new XmlSerializer(typeof(StringCollection));
			lSerializer.Serialize(vWriter, this.mDirectories);
		}

		public void ReadSettings(XmlReader vReader)
		{
			XmlSerializer lSerializer = new XmlSerializer(typeof(StringCollection));
			// Replaces the collection object itself, rather than appending to the existing one.
			mDirectories = lSerializer.Deserialize(vReader) as StringCollection;
		}

		public delegate void SettingsChangedHandler();
		public event SettingsChangedHandler SettingsChanged;

		/// <summary>
		/// Raises SettingsChanged only when there is at least one subscriber.
		/// </summary>
		public void UpdateSettings()
		{
			if( SettingsChanged != null)
				SettingsChanged();
		}

		public int DirectoryCount{
			get{ return this.mDirectories.Count;}
		}
	}
}
