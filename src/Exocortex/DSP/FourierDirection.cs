namespace Exocortex.DSP
{
	// Fourier transform direction. Either forward or inverse.
	public enum FourierDirection : int {
		/// <summary>
		/// The sign of the value gives the direction.
		/// </summary>
		Forward = 1,
		Backward = -1
	}
}
