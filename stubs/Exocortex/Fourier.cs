// STAND-IN for the rest of the Exocortex DSP library (its FourierDirection is vendored in
// src/Exocortex/DSP): ComplexF and Fourier.FFT, handing the transform to MathNet.Numerics.
using MathNet.Numerics;
using MathNet.Numerics.IntegralTransforms;

namespace Exocortex.DSP
{
	public struct ComplexF
	{
		public float Re;
		public float Im;
	}

	public static class Fourier
	{
		/// <summary>Transforms the first length values of data in place, unscaled.</summary>
		public static void FFT(ComplexF[] data, int length, FourierDirection direction)
		{
			Complex32[] lSamples = new Complex32[length];
			for (int i = 0; i < length; i++) lSamples[i] = new Complex32(data[i].Re, data[i].Im);
			if (direction == FourierDirection.Forward)
				MathNet.Numerics.IntegralTransforms.Fourier.Forward(lSamples, FourierOptions.Matlab);
			else
				MathNet.Numerics.IntegralTransforms.Fourier.Inverse(lSamples, FourierOptions.NoScaling);
			for (int i = 0; i < length; i++)
			{
				data[i].Re = lSamples[i].Real;
				data[i].Im = lSamples[i].Imaginary;
			}
		}
	}
}
