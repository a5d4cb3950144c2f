/*
 * Maps time spent in a frame to an interpolation multiplier.
 */
namespace com.alrania.engine.gameobject.animation {

	public interface InterpolationType {
		float getMultiplier(int timeIntoFrame, int totalFrameTime);
	}
}
