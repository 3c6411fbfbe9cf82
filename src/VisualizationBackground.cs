namespace EvraLix.FlipShow
{
	using System;
	using Microsoft.DirectX.Direct3D;

	/// <summary>
	/// A Visualization background for the FlipShow application
	/// </summary>
	public class VisualizationBackground : IBackground
	{
		private Device mDevice;

		private Guid mClassId;
		private int mPreset;

		private int mInCount = 0;

		private Visualization mVisualization = null;

		/// <summary>
		/// Initialize a visualization background
		/// </summary>
		/// <param name="vDevice">the device to use</param>
		public VisualizationBackground(Device vDevice)
		{
			mDevice = vDevice;

			mVisualization = null;
		}

		/// <summary>
		/// Set the visualization
		/// </summary>
		/// <param name="vClassId">the visualization class id</param>
		/// <param name="vPreset">the preset</param>
		public void SetVisualization(Guid vClassId, int vPreset)
		{
			// The old visualization is disposed before the new one is created. If creation throws,
			// mVisualization stays null and Render draws nothing. The class id and preset are
			// still stored, so they are saved and cloned.
			if (mVisualization != null)
			{
				mVisualization.Dispose();
			}

			mClassId = vClassId;
			mPreset = vPreset;

			try
			{
				mVisualization = new Visualization(mDevice, mClassId, mPreset);
			}
			catch(Exception)
			{
				mVisualization = null;
			}
		}

		#region Cloning
		/// <summary>Clone this VisualizationBackground</summary>
		/// <returns>a clone of this VisualizationBackground</returns>
		public Object Clone()
		{
			VisualizationBackground lVisBack = new VisualizationBackground(mDevice);
			// The clone creates its own Visualization from the stored id and preset instead of
			// sharing this one.
			lVisBack.SetVisualization(mClassId, mPreset);
			return lVisBack;
		}
		#endregion
		#region Updating
		/// <summary>Update the background</summary>
		public void Update()
		{
			// we don't need to do anything here
		}
		#endregion
		#region Rendering
		/// <summary>Render this Visualization</summary>
		/// <param name="vEffect">The FSEffect to use</param>
		public void Render(FSEffect vEffect)
		{
			// vEffect is not used; the visualization draws itself.
			if (mVisualization != null)
			{
				mVisualization.Render();
			}
		}
		#endregion
		#region Transition In
		/// <summary>Transition In</summary>
		public void OnTransitionIn()
		{
			// The count is only tracked; nothing here starts or stops on it.
			++mInCount;
		}

		/// <summary>Transition Out</summary>
		public void OnTransitionOut()
		{
			--mInCount;
		}

		/// <summary>Get or set the in count</summary>
		public int InCount
		{
			get { return mInCount; }
			set { mInCount = value; }
		}
		#endregion
		#region Properties
		/// <summary>Get the Class ID of the Visualization</summary>
		public Guid ClassId
		{
			get { return mClassId; }
		}

		/// <summary>Get the Preset of the Visualization</summary>
		public int Preset
		{
			get { return mPreset; }
		}
		#endregion
	}
}
