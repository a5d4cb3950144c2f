/*
 * Screen transition started by transitionIn with a time and listener, then updated and drawn.
 */
namespace com.alrania.engine.transitions {

	public interface Transition {

		void transitionIn(int time, TransitionListener listener);
		void draw();
		bool update(Engine engine);
	}
}
