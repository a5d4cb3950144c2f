/*
 * Exposes math helpers that work in degrees. sin and cos take degrees and atan2 returns degrees,
 * converting to and from the radians System.Math uses.
 */
using System;
using com.alrania.engine.adapters;

namespace GameEngine2D.AdapterImpls
{
	internal class MathAdapterImpl : com.alrania.engine.adapters.Math
	{
	
		private Random rand = new Random();
	
		public float e (float v)
		{
			return (float) System.Math.Exp (v);
		}
	
		private double getDegreesOfRadians (double radians)
		{
			return (180 / System.Math.PI) * radians;
		}
		
		public float getDegreesOfRadians(float radians)
		{
			return (float)(180 / System.Math.PI) * radians;
		}

		private double convertDegreesToRadians (double degrees)
		{
			return (degrees * System.Math.PI / 180);
		}
	
		/// <summary>
		/// Takes x first but passes y first to Atan2, so atan2(0, 1) gives 90.
		/// </summary>
		public float atan2 (float x, float y)
		{
			return (float)getDegreesOfRadians (System.Math.Atan2 (y, x));
		}
	
		public double getPI ()
		{
			return System.Math.PI;
		}
	
		public double random ()
		{
			// Returns a value in [0, 1) from one Random shared by every call on this instance.
			return rand.NextDouble ();
		}
	
		public float sin (float v)
		{
			return (float) System.Math.Sin (convertDegreesToRadians (v));
		}
	
		public float cos (float v)
		{
			return (float) System.Math.Cos (convertDegreesToRadians (v));
		}
	
		public float squareRootOf (float v)
		{
			return (float) System.Math.Sqrt (v);
		}
	}
}
