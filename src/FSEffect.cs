using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// A Special effect, may be used with any resource that has an implementation
	/// of that specific special effect.
	/// </summary>
	public class FSEffect
	{
		// For special effects (i.e. 3d window)
		long mOldTicks = 0;
		float mTime = 0;
		float mRate = 0.5f;
		Effect mEffect = null;

		/// <summary>
		/// Create a new Special Effect.
		/// </summary>
		/// <param name="vName">The name of the effect.</param>
		/// <param name="vDevice">The device used for creating the effect.</param>
		public FSEffect ( string vName, Device vDevice )
		{
			// The path is relative to the current working directory, so a name of "wave" reads
			// ./Effects/wave.fx.
			mEffect = Effect.FromFile( vDevice, "./Effects/"+vName+".fx", null,null, ShaderFlags.None, null);

			// Starts the clock at creation, so the first Update measures only from here.
			mOldTicks = DateTime.Now.Ticks;
		}

		/// <summary>
		/// Update the appTime and any other global shader variables.
		/// </summary>
		public void Update ()
		{
			long vCurTicks = DateTime.Now.Ticks;
			// DateTime ticks are 100 ns, so there are 10,000,000 per second. For example,
			// 2,000,000 elapsed ticks give 0.2 s, and at mRate 0.5 appTime advances by 0.1.
			float vNumSec = (vCurTicks - mOldTicks) / (float)TimeSpan.TicksPerSecond;
			mTime += mRate * vNumSec;
			mOldTicks = vCurTicks;

			mEffect.SetValue( "worldViewProj", Matrix.Identity );
			mEffect.SetValue( "appTime", mTime );
		}

		/// <summary>
		/// Start using this effect and get how many passes required.
		/// </summary>
		/// <returns>Returns the number of passes required to make the effect.</returns>
		public int Begin ()
		{
			// Every effect file must define a technique named "textured".
			mEffect.Technique = "textured";
			return( mEffect.Begin( FX.None ) );
		}

		/// <summary>
		/// Start a render pass.
		/// </summary>
		public void BeginPass ( int vPass )
		{
			mEffect.BeginPass( vPass );
		}

		/// <summary>
		/// End rendering with this effect.
		/// </summary>
		public void EndPass ()
		{
			mEffect.EndPass();
		}

		public void End ()
		{
			mEffect.End();
		}
	}
}
