/*
 * Ease-in curve: 1 minus the cosine of progress times 90 degrees. It gives 0 at the start, about
 * 0.29 halfway and 1 at the end.
 */
using System;
using com.alrania.engine.adapters;

namespace com.alrania.engine.gameobject.animation.interpolations
{
	
	public class EaseInInterpolation : InterpolationType {				
		public float getMultiplier (int timeIntoFrame, int totalFrameTime) {			
			float radians = (float)timeIntoFrame / totalFrameTime * (float)(StaticHolder.Math.getPI() / 2);
			float degrees = StaticHolder.Math.getDegreesOfRadians(radians); 
			return -(StaticHolder.Math.cos(degrees)) + 1;
		}
	}
}
