/*
 * Declares the numeric helpers the engine calls, from pi and random values to roots, trigonometry
 * and angle conversion.
 */
namespace com.alrania.engine.adapters {

	public interface Math {
		
		double getPI();
		double random();

		float squareRootOf(float f);

		float cos(float deg);
		float sin(float deg);
		float atan2(float x, float y);

		float e(float v);

		float getDegreesOfRadians(float rad);
	}
}
