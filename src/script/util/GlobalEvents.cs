/*
 * Holds five boolean event flags and a camera-move flag; reset clears the events and sets camera
 * move back to true.
 */
namespace com.alrania.engine.script.util
{
	public class GlobalEvents
	{
		public bool[] events = new bool[5];
		public bool cameraMove = true;
	
		public void reset () {
			for (int a = 0; a < events.Length; a ++) {
				events[a] = false;
			}
			
			cameraMove = true;
		}
	}
}
