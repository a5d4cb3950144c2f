/*
 * Drives per-frame script execution by handing itself to a game object's ScriptHolder. It carries
 * the GlobalEvents that the event and camera properties read and write, so objects run by the same
 * runner share those flags.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine.script.util;
using com.alrania.engine.util;

namespace com.alrania.engine.script
{
	public class ScriptRunner
	{
		public GlobalEvents globalEvents;
		
		public ScriptRunner (GlobalEvents globalEvents) {
			this.globalEvents = globalEvents;
		}
		
		public void runFrame (GameObject gameObject) {
			gameObject.scriptHolder.runOnce(this, gameObject);
		}

		/// <summary>
		/// Runs the object's script numFrames times in a row; zero or a negative count runs
		/// nothing.
		/// </summary>
		public void runFrames (GameObject gameObject, int numFrames) {
			for (int a = 0; a < numFrames; a ++) {
				runFrame (gameObject);
			}
		}
		
		public void reset (GameObject gameObject) {
			gameObject.scriptHolder.reset();
		}
	}
}
