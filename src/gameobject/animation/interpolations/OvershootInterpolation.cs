/*
 * Damped-oscillation curve. Progress is scaled to 0 to 4, and a cosine-plus-sine term scaled by
 * e(-damping times time) is subtracted from 1. With damping 2 and natural frequency 3,
 * dampedFrequency is the square root of 5, about 2.24, and dampingRatio is about 0.89.
 */
using System;
using com.alrania.engine.adapters;

namespace com.alrania.engine.gameobject.animation.interpolations
{
	
	public class OvershootInterpolation : InterpolationType {	
		private float dampedFrequency;
		private float dampingRatio;
		private float naturalFrequency = 3;
		private float damping = 2;

		public OvershootInterpolation () {
			dampedFrequency = StaticHolder.Math.squareRootOf(naturalFrequency*naturalFrequency- damping*damping);
			dampingRatio = damping / dampedFrequency;
		}
		public float getMultiplier (int timeIntoFrame, int totalFrameTime) {
			
			float time = (float)timeIntoFrame / totalFrameTime * 4;
			
			return 1-(StaticHolder.Math.e(-damping * time) * (StaticHolder.Math.cos(StaticHolder.Math.getDegreesOfRadians(dampedFrequency * time)) + dampingRatio * StaticHolder.Math.sin(StaticHolder.Math.getDegreesOfRadians(dampedFrequency * time))));
		}
	}
}
