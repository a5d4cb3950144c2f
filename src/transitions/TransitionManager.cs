/*
 * Holds the active transition, with a NullTransition instance as the idle sentinel. Callers update
 * and draw it every frame. When update reports completion the manager drops back to the sentinel,
 * and startTransition replaces whatever is running.
 */
namespace com.alrania.engine.transitions
{
	public class TransitionManager
	{
		private Transition currentTransition;
		private Transition nullTransition;
		
		public TransitionManager () {
			nullTransition = new NullTransition();
			currentTransition = nullTransition;
		}
		
		public bool isInTransit () {
			// Reference comparison against this manager's own sentinel; a different NullTransition
			// instance passed to startTransition would count as in transit.
			return currentTransition != nullTransition;
		}
		
		public void update (Engine engine) {
			if (currentTransition.update(engine)) {
				currentTransition = nullTransition;
			}
		}
		
		public void draw () {
			currentTransition.draw();
		}
		
		/// <summary>
		/// Replaces any transition in progress without finishing it.
		/// </summary>
		public void startTransition (Transition transition, int time, TransitionListener listener) {
			currentTransition = transition;
			transition.transitionIn(time, listener);
		}
	}
}
