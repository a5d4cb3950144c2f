/*
 * No-op transition that draws nothing and never reports completion; TransitionManager uses it to
 * mean idle.
 */
namespace com.alrania.engine.transitions
{
	public class NullTransition : Transition
	{
		public void draw()
		{
		}
	
		public void transitionIn(int time, TransitionListener listener)
		{
		}
		
		public void transitionOut(int time) {
		}
		
		public bool update(Engine engine)
		{
			return false;
		}
	}
}
