/*
 * Ease-in-out curve: half of 1 minus the cosine of progress times 180 degrees. It gives 0 at the
 * start, 0.5 halfway and 1 at the end.
 */
using System;
using com.alrania.engine.adapters;

namespace com.alrania.engine.gameobject.animation.interpolations
{
	
	public class EaseInOutInterpolation : InterpolationType {
		public float getMultiplier (int timeIntoFrame, int totalFrameTime) {	
			float radians = (float)timeIntoFrame / totalFrameTime * (float)StaticHolder.Math.getPI();
			float degrees = StaticHolder.Math.getDegreesOfRadians(radians);
			return -0.5f * (StaticHolder.Math.cos(degrees) - 1);
      
		}
	}
}
