/*
 * Answers position queries: y difference, impact property and setting bottom standing.
 */
namespace com.alrania.engine.gameobject {

	public interface GravityRunnerTarget {
		float getYDiff(float y);
		int getImpactProperty(float x, float y);
		bool setStandingAtBottom(float x, float y);
	}
}
