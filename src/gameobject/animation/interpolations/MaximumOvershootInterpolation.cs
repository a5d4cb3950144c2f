/*
 * Same damped curve as OvershootInterpolation, with progress scaled to 0 to 4, but damping is 1
 * instead of 2. This makes dampedFrequency the square root of 3 squared minus 1 squared, about
 * 2.83, and dampingRatio about 0.35.
 */
using System;
using com.alrania.engine.adapters;

namespace com.alrania.engine.gameobject.animation.interpolations
{
	
	public class MaximumOvershootInterpolation : InterpolationType {	
		private float dampedFrequency;
		private float dampingRatio;
		private float naturalFrequency = 3;
		private float damping = 1;

		public MaximumOvershootInterpolation () {
			dampedFrequency = StaticHolder.Math.squareRootOf(naturalFrequency*naturalFrequency- damping*damping);
			dampingRatio = damping / dampedFrequency;
		}
		public float getMultiplier (int timeIntoFrame, int totalFrameTime) {
			
			float time = (float)timeIntoFrame / totalFrameTime * 4;
			return 1-(StaticHolder.Math.e(-damping * time) * (StaticHolder.Math.cos(StaticHolder.Math.getDegreesOfRadians(dampedFrequency * time)) + dampingRatio * StaticHolder.Math.sin(StaticHolder.Math.getDegreesOfRadians(dampedFrequency * time))));
		}
	}
}
