/*
 * Linear curve: elapsed ticks over total ticks, so 5 of 20 gives 0.25.
 */
namespace com.alrania.engine.gameobject.animation.interpolations
{
	public class LinearInterpolation : InterpolationType {		
		public float getMultiplier (int timeIntoFrame, int totalFrameTime) {		
			return (float)timeIntoFrame / totalFrameTime;
		}
	}
}
