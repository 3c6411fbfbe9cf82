using System;
using System.Collections;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// Typed list of IHasSlide children; the overrides reject any other type, including null, even
	/// through the untyped IList interface.
	/// </summary>
	public class ChildProgramItemCollection : CollectionBase
	{
		#region Indexer
		public IHasSlide this[int index] {
			get { 
				return (IHasSlide) List[index];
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
		public int Add(IHasSlide value) {
			return List.Add(value);
		}

		/// <summary>
		/// Retrieves the index of a specified object in the collection.
		/// </summary>
		/// <param name="value">The object to locate.</param>
		public int IndexOf(IHasSlide value) {
			return List.IndexOf(value);
		}

		/// <summary>
		/// Inserts an item into the collection at a specified index.
		/// </summary>
		/// <param name="index">index at which to insert</param>
		/// <param name="value">object to insert</param>
		public void Insert(int index, IHasSlide value) {
			List.Insert(index, value);
		}

		/// <summary>
		/// Removed an item from the collection
		/// </summary>
		/// <param name="value">object to remove</param>
		public void Remove(IHasSlide value) {
			List.Remove(value);
		}

		/// <summary>
		/// Check to see if collection contains an object
		/// </summary>
		/// <param name="value">the object to check for</param>
		public bool Contains(IHasSlide value) {
			return (List.Contains(value));
		}
		#endregion

		#region overriden methods
		/// <summary>
		/// Insert - Overridden from <see cref="CollectionBase"/>
		/// </summary>
		/// <param name="value">object being inserted</param>
		protected override void OnInsert(int index, Object value) {
			// Runs before insertion, so a rejected value leaves the list unchanged.
			if (!(value is IHasSlide)) {
				throw new ArgumentException( "value must be implement IHasSlide.", "value" );
			}

		}
		/// <summary>
		/// Remove - overriden from <see cref="CollectionBase"/>
		/// </summary>
		/// <param name="value">object being removed</param>
		protected override void OnRemove(int index, Object value) {
			// Removal checks the type as well, so an object that is not an IHasSlide cannot be
			// removed through this collection.
			if (!(value is IHasSlide)) {
				throw new ArgumentException( "value must be implement IHasSlide.", "value" );
			}

		}
		/// <summary>
		/// Set - overriden from <see cref="CollectionBase"/>
		/// </summary>
		/// <param name="index">index to be set</param>
		/// <param name="oldValue">old object at index</param>
		/// <param name="newvalue">new object being put at index</param>
		protected override void OnSet(int index, Object oldValue, Object newvalue) {
			// Only the new value is checked; the old value being replaced is not.
			if (!(newvalue is IHasSlide)) {
				throw new ArgumentException( "value must be implement IHasSlide.", "newvalue" );
			}

		}
		/// <summary>
		/// Validate - Overriden from <see cref="CollectionBase"/>
		/// </summary>
		/// <param name="value">value being validated</param>
		protected override void OnValidate(Object value) {
			// CollectionBase calls this before each change, so this check also covers null values.
			if (!(value is IHasSlide)) {
				throw new ArgumentException( "value must be implement IHasSlide." );
			}

		}//end OnValidate


		#endregion
	}
}
