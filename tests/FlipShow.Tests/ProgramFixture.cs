using System;
using System.Reflection;
using Xunit;

namespace EvraLix.FlipShow.Tests
{
	/// <summary>
	/// The program as FlipShow.Main joins it: the modules, the Presentation and MainFrm, made once
	/// for all tests, in the test's working directory.
	/// </summary>
	public class ProgramFixture
	{
		public ProgramFixture()
		{
			App = new FlipShow();
		}

		public FlipShow App { get; private set; }

		public static object Call(object vTarget, string vMethod, params object[] vArgs)
		{
			return vTarget.GetType().GetMethod(vMethod, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
				.Invoke(vTarget, vArgs);
		}

		public static T Field<T>(object vTarget, string vField)
		{
			return (T)vTarget.GetType().GetField(vField, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(vTarget);
		}
	}

	[CollectionDefinition("Program")]
	public class ProgramCollection : ICollectionFixture<ProgramFixture>
	{
	}
}
