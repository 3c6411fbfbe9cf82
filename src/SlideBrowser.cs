/*
 * Pairs a title with the control shown for a slide browser. SlideBrowserCollection is a typed list
 * over CollectionBase whose hooks throw ArgumentException for any value that is not a
 * SlideBrowser, even one added through the untyped IList interface.
 */
using System;
using System.Windows.Forms;
using EvraLix.FlipShow;

namespace EvraLix.FlipShow
{
	public class SlideBrowser
	{
		string mTitle;
		Control mControl;

		public SlideBrowser( string vTitle, Control vControl )
		{
			mTitle = vTitle;
			mControl = vControl;
		}

		public string Title 
		{
			// string.Copy returns a new string instance with the same text as the stored title.
			get		{	return( string.Copy( mTitle ) );	}
		}

		public Control Control 
		{
			get	{	return( mControl );	}
		}
	}

	public class SlideBrowserCollection : System.Collections.CollectionBase
	{
		public SlideBrowser this[int index]  
		{
			get	{	return((SlideBrowser)List[index]);	}
			set {	List[index] = value;	}
		}

		public int Add( SlideBrowser value )  
		{
			return( List.Add( value ) );
		}

		public int IndexOf( SlideBrowser value ) 
		{
			return( List.IndexOf(value) );
		}

		public void Insert( int index, SlideBrowser value ) 
		{
			List.Insert(index, value);
		}

		public void Remove( SlideBrowser value ) 
		{
			List.Remove(value);
		}

		public bool Contains( SlideBrowser value ) 
		{
			return( List.Contains( value ) );
		}

		protected override void OnInsert( int index, object value )  
		{
			if ( !(value is SlideBrowser) )
				throw new ArgumentException("value must be implement SlideBrowser.", "value");
		}

		protected override void OnRemove( int index, object value )  
		{
			if ( !(value is SlideBrowser) )
				throw new ArgumentException("value must be implement SlideBrowser.", "value");
		}

		protected  override void OnSet( int index, object oldValue, object newvalue )  
		{
			if ( !(newvalue is SlideBrowser) )
				throw new ArgumentException("value must be implement SlideBrowser.", "newvalue");
		}

		/// <summary>
		/// Called before inserts, removals and sets; a null value fails the is check and is
		/// rejected.
		/// </summary>
		protected override void OnValidate( Object value )
		{
			if ( !(value is SlideBrowser) )
				throw new ArgumentException("value must be implement SlideBrowser.");
		}
	}
}
