/*
 * A typed list of stanzas built on CollectionBase. The hook overrides throw ArgumentException for
 * anything that is not a Stanza, null included, even when items come in through the untyped IList
 * interface.
 */
using System;
using System.Collections;

namespace EvraLix.FlipShow
{
	public class StanzaCollection : CollectionBase
	{
		public Stanza this[int index]
		{
			get { return (Stanza)List[index]; }
			set { List[index] = value; }
		}
		
		/// <summary>
		/// Deep copy: each stanza is copied with its own lines, and the copies have no Owner set.
		/// </summary>
		public StanzaCollection Copy()
		{
			StanzaCollection stanzas = new StanzaCollection();
			foreach (Stanza lyric in this)
				stanzas.Add(lyric.Copy());
			return stanzas;
		}
		
		public int Add(Stanza value)
		{
			return List.Add(value);
		}
		
		public int IndexOf(Stanza value)
		{
			return List.IndexOf(value);
		}
		
		public void Insert(int index, Stanza value)
		{
			List.Insert(index, value);
		}
		
		public void Remove(Stanza value)
		{
			List.Remove(value);
		}
		
		public bool Contains(Stanza value)
		{
			return (List.Contains(value));
		}
		
		protected override void OnInsert(int index, Object value)
		{
			if (! (value is Stanza) )
				throw new ArgumentException("value must be implement Stanza.", "value");
		}
		
		protected override void OnRemove(int index, Object value)
		{
			if (! (value is Stanza) )
				throw new ArgumentException("value must be implement Stanza.", "value");
		}
		
		protected override void OnSet(int index, Object oldValue, Object newvalue)
		{
			if (! (newvalue is Stanza) )
				throw new ArgumentException("value must be implement Stanza.", "newvalue");
		}
		
		protected override void OnValidate(Object value)
		{
			if (! (value is Stanza) )
				throw new ArgumentException("value must be implement Stanza.");
		}
	}
}
