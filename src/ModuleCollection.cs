/*
 * Typed list of IModule objects built on CollectionBase. The typed members pass straight to the
 * inner List. The OnInsert, OnRemove, OnSet and OnValidate hooks throw ArgumentException for any
 * value that is not an IModule, including values passed in through the untyped IList interface.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing.Drawing2D;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using EvraLix.FlipShow;

namespace EvraLix.FlipShow
{
	public class ModuleCollection : System.Collections.CollectionBase
	{
		public IModule this[int index]  
		{
			get 
			{
				return( (IModule)List[index] );
			}
			set 
			{
				List[index] = value;
			}
		}

		public int Add( IModule value )  
		{
			return( List.Add( value ) );
		}

		public int IndexOf( IModule value ) 
		{
			return( List.IndexOf(value) );
		}

		public void Insert( int index, IModule value ) 
		{
			List.Insert( index, value );
		}

		public void Remove( IModule value ) 
		{
			List.Remove( value );
		}

		public bool Contains( IModule value ) 
		{
			return( List.Contains( value ) );
		}

		protected override void OnInsert( int index, object value )  
		{
			if ( !(value is IModule) )
				throw new ArgumentException("value must be implement IModule.", "value");
		}

		protected override void OnRemove( int index, object value )  
		{
			if ( !(value is IModule) )
				throw new ArgumentException("value must be implement IModule.", "value");
		}

		protected  override void OnSet( int index, object oldValue, object newvalue )  
		{
			if ( !(newvalue is IModule ) )
				throw new ArgumentException("value must be implement IModule.", "newvalue");
		}

		/// <summary>
		/// Runs before inserts, removals and sets; null fails the is check, so null entries are
		/// rejected.
		/// </summary>
		protected override void OnValidate( Object value )
		{
			if ( !(value is IModule) )
				throw new ArgumentException("value must be implement IModule.");
		}
	}
}
