using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml;
using EvraLix.FlipShow;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// The Image module.  Allows user to browse image directories and
	/// load and save image presentations.
	/// </summary>
	public class ImageModule : IModule
	{
		/// <summary>
		/// Raised only by UpdateSettings, not by the individual list edits.
		/// </summary>
		public delegate void SettingsChangedHandler();
		public event SettingsChangedHandler SettingsChanged;
		private StringCollection mDirectories = new StringCollection();
		
		public ImageModule ()
		{
		}

		public void Create ( FlipShow vApp )
		{
			// Each call registers another browser for this module with the application.
			vApp.SlideBrowsers.Add( new ImageBrowser( vApp, this ) );
		}

		public TreeNode GetConfigTreeNode ()
		{
			TreeNode vNode = new TreeNode( "Images" );
			// Each call builds a new ImageConfigPanel, carried in the node's Tag.
			vNode.Tag = new ImageConfigPanel( this );
			return( vNode );
		}

		#region Configuration Settings

		/// <summary>
		/// Reset the configuration to default values.
		/// </summary>
		public void SetDefaultConfig ()
		{
			mDirectories.Clear();
		}

		/// <summary>
		/// Clear the contents of the directory list.
		/// </summary>
		public void ClearDirectoryList ()
		{
			mDirectories.Clear();
		}

		/// <summary>
		/// Add a directory to the end of the directory list.
		/// </summary>
		/// <param name="vDirectory">The directory to add to the end of the list.</param>
		public void AddDirectory ( string vDirectory )
		{
			// No duplicate or existence check is made here. The browser silently skips paths it
			// cannot read.
			mDirectories.Add( vDirectory );
		}

		/// <summary>
		/// Gives back a directory that the list contains.
		/// </summary>
		/// <param name="vIndex">The 0 based index in the directory list.</param>
		public string GetDirectory ( int vIndex )
		{
			// The index must lie in 0..DirectoryCount-1. A copy of the stored string is returned.
			return( string.Copy( mDirectories[vIndex] ) );
		}

		/// <summary>
		/// Save the configuration settings to a xml file.
		/// Note: no trailing white space.
		/// </summary>
		/// <param name="vWriter">The xml writer to write to.</param>
		public void WriteSettings ( XmlWriter vWriter )
		{
			// Writes one StringCollection element, the same type ReadSettings expects.
			XmlSerializer vSerializer = new XmlSerializer( typeof( StringCollection ) );
			vSerializer.Serialize( vWriter, mDirectories );
		}

		/// <summary>
		/// Read and load the configuration settings from a xml file.
		/// </summary>
		/// <param name="vReader">The xml reader to read from.</param>
		public void ReadSettings ( XmlReader vReader )
		{
			XmlSerializer vSerializer = new XmlSerializer( typeof( StringCollection ) );
			object vStorage = vSerializer.Deserialize( vReader );
			// Replaces the whole list, so directories added before are dropped.
			mDirectories = vStorage as StringCollection;
		}

		/// <summary>
		/// Tell the module that the settings have been changed.
		/// </summary>
		public void UpdateSettings ()
		{
			// With no subscribers this does nothing. Subscribers are called synchronously on the
			// calling thread.
			if( SettingsChanged != null )
			{
				SettingsChanged();
			}
		}

		public int DirectoryCount
		{
			get		{	return( mDirectories.Count );		}
		}
		#endregion		
	}
}
