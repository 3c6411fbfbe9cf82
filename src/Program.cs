/*
 * Holds a program's ProgramItemCollection, created empty with each instance.
 */
using System.Xml.Serialization;

namespace EvraLix.FlipShow
{
	public class Program
	{
		private ProgramItemCollection mItems = new ProgramItemCollection();

		public Program()
		{
			
		}

		public ProgramItemCollection Items
		{
			get{return mItems;}
		}
	}
}
