/*
 * Receives the transition and the engine through transitionInDone.
 */
namespace com.alrania.engine.transitions {

	public interface TransitionListener {
		void transitionInDone(Transition transition, Engine engine);
	}
}
