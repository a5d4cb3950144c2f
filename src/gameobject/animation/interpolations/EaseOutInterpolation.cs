/*
 * Ease-out curve: the sine of progress times 90 degrees. It gives 0 at the start, about 0.71
 * halfway and 1 at the end.
 */
using System;
using com.alrania.engine.adapters;

namespace com.alrania.engine.gameobject.animation.interpolations
{
	
	public class EaseOutInterpolation : InterpolationType {
		public float getMultiplier (int timeIntoFrame, int totalFrameTime) {	
		float radians = (float)timeIntoFrame / totalFrameTime * (float)(StaticHolder.Math.getPI() / 2);
			float degrees = StaticHolder.Math.getDegreesOfRadians(radians);
      return StaticHolder.Math.sin(degrees);
		}
	}
}
