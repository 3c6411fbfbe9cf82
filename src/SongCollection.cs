/*
 * Holds Song objects in a CollectionBase list, with typed Add, Insert, Remove, IndexOf, Contains
 * and an indexer that casts back to Song. The On* overrides throw ArgumentException for anything
 * that is not a Song, so the base class's untyped IList view cannot slip other objects in.
 */
using System;
using System.Collections;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// Song Collection class that extends CollectionBase
	/// </summary>
	public class SongCollection : CollectionBase 
	{
		public Song this[int index] 
		{
			get { return((Song)List[index]); }
			set { List[index] = value; }
		}

		public int Add(Song value) 
		{
			return(List.Add(value));
		}

		public int IndexOf(Song value) 
		{
			return(List.IndexOf(value));
		}

		public void Insert(int index, Song value) 
		{
			List.Insert(index, value);
		}

		public void Remove(Song value) 
		{
			List.Remove(value);
		}

		public bool Contains(Song value) 
		{
			return(List.Contains(value));
		}

		protected override void OnInsert(int index, Object value) 
		{       
			if ( value is Song == false ) 
			{
				throw new ArgumentException("value must be implement Song.", "value");
			}
		}

		protected override void OnRemove(int index, Object value) 
		{
			if ( value is Song == false ) 
			{
				throw new ArgumentException("value must be implement Song.", "value");
			}
		}

		protected override void OnSet(int index, Object oldValue, Object newvalue) 
		{
			if ( newvalue is Song == false ) 
			{
				throw new ArgumentException("value must be implement Song.", "newvalue");
			}
		}

		/// <summary>
		/// Null is not a Song, so null values are rejected here as well.
		/// </summary>
		protected override void OnValidate(Object value) 
		{
			if ( value is Song == false ) 
			{
				throw new ArgumentException("value must be implement Song.");
			}
		}
	}
}
