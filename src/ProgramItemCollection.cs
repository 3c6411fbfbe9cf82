using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// Typed list of ProgramItem; like the child collection, it rejects null or any other type.
	/// </summary>
	public class ProgramItemCollection : CollectionBase
	{
		#region Indexer
		public ProgramItem this[int index] {
			get { 
				return (ProgramItem) List[index];
			}
			set { 
				List[index] = value;
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Add an object to the collection
		/// </summary>
		/// <param name="value">Object to add</param>
		/// <returns>index</returns>
		public int Add(ProgramItem value) {
			return List.Add(value);
		}

		/// <summary>
		/// Retrieves the index of a specified object in the collection.
		/// </summary>
		/// <param name="value">The object to locate.</param>
		public int IndexOf(ProgramItem value) {
			return List.IndexOf(value);
		}

		/// <summary>
		/// Inserts an item into the collection at a specified index.
		/// </summary>
		/// <param name="index">index at which to insert</param>
		/// <param name="value">object to insert</param>
		public void Insert(int index, ProgramItem value) {
			List.Insert(index, value);
		}

		/// <summary>
		/// Removed an item from the collection
		/// </summary>
		/// <param name="value">object to remove</param>
		public void Remove(ProgramItem value) {
			List.Remove(value);
		}

		/// <summary>
		/// Check to see if collection contains an object
		/// </summary>
		/// <param name="value">the object to check for</param>
		public bool Contains(ProgramItem value) {
			return (List.Contains(value));
		}
		#endregion

		#region overriden methods
		/// <summary>
		/// Insert - Overridden from <see cref="CollectionBase"/>
		/// </summary>
		/// <param name="value">object being inserted</param>
		protected override void OnInsert(int index, Object value) {
			// Runs before the value is added, so an invalid item leaves the list unchanged.
			if (!(value is ProgramItem)) {
				throw new ArgumentException( "value must be implement ProgramItem.", "value" );
			}

		}
		/// <summary>
		/// Remove - overriden from <see cref="CollectionBase"/>
		/// </summary>
		/// <param name="value">object being removed</param>
		protected override void OnRemove(int index, Object value) {
			// Removal is type-checked too, matching the insert check.
			if (!(value is ProgramItem)) {
				throw new ArgumentException( "value must be implement ProgramItem.", "value" );
			}

		}
		/// <summary>
		/// Set - overriden from <see cref="CollectionBase"/>
		/// </summary>
		/// <param name="index">index to be set</param>
		/// <param name="oldValue">old object at index</param>
		/// <param name="newvalue">new object being put at index</param>
		protected override void OnSet(int index, Object oldValue, Object newvalue) {
			// Only the incoming value is checked; the item being replaced is not.
			if (!(newvalue is ProgramItem)) {
				throw new ArgumentException( "value must be implement ProgramItem.", "newvalue" );
			}

		}
		/// <summary>
		/// Validate - Overriden from <see cref="CollectionBase"/>
		/// </summary>
		/// <param name="value">value being validated</param>
		protected override void OnValidate(Object value) {
			// CollectionBase calls this before every change, so it also catches null.
			if (!(value is ProgramItem)) {
				throw new ArgumentException( "value must be implement ProgramItem." );
			}

		}//end OnValidate

		#endregion

		#region Xml Serialization
		/// <summary>
		/// Serializes the whole collection as XML into the caller's stream.
		/// </summary>
		public void Write(Stream vStream)
		{
			XmlSerializer s = new XmlSerializer(typeof(ProgramItemCollection));
			TextWriter writer = new StreamWriter(vStream);
			s.Serialize(writer, this);
			// Closing the writer also closes vStream, so the caller cannot keep using it
			// afterwards.
			writer.Close();
		}
		#endregion
	}
}
