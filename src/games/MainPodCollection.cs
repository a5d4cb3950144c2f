/*
 * Manages up to three pods that share one properties template and one script, with each slot
 * keeping its own follow offset. Adding fills the first inactive slot, while update, fire and
 * stopFire are forwarded only to active pods. reCreate spawns fresh objects for every active slot
 * from a template placed relative to the player object.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine.script;

namespace com.alrania.engine.games
{
	public class MainPodCollection
	{
		private string podName;
		private GameObject mainPodInit;
		private Script script;
		private MainPod[] mainPod = new MainPod[3];
		/// <summary>
		/// Per-slot offsets passed to MainPod.set, indexed by slot; for example, slot 1 uses (-12,
		/// -46).
		/// </summary>
		private float[] xPos = new float[]{-8, -12, -16};
		private float[] yPos = new float[]{-38, -46, -54};
		
		public MainPodCollection(string podName, GameObjectPropertiesCollection gameObjectPropertiesCollection) {
			this.podName = podName;
			mainPodInit = new GameObject();
			mainPodInit.setProperties(gameObjectPropertiesCollection.add(podName));
			mainPod[0] = new MainPod();
			mainPod[1] = new MainPod();
			mainPod[2] = new MainPod();
			script = new Script();
		}

		public int numberOfActivePods() {
			int n = 0;
			for (int i=0;i<mainPod.Length;i++) {
				if (mainPod[i].active)
					n++;
			}
			return n;
		}
		
		public void addMainPod(Engine engine, GameObject mainGubbe) {
			// The spawn template sits at the player's position minus (16, 48), with speed 1 and
			// angle 0.
			mainPodInit.position.x = mainGubbe.position.x-16f;
			mainPodInit.position.y = mainGubbe.position.y-48f;
			mainPodInit.movement.speed = 1f;
			mainPodInit.movement.angle = 0f;

			for (int i=0;i<mainPod.Length;i++) {
				// With slots 0 and 2 active, a new pod lands in slot 1; with all three active, the
				// call adds nothing.
				if (!mainPod[i].active) {
					mainPod[i].set(engine, podName, mainPodInit, script, xPos[i], yPos[i]);
					break;
				}
			}
		}
		
		public void clear() {
			for (int i=0;i<mainPod.Length;i++) {
				if (mainPod[i].active)
					mainPod[i].deActivate();
			}
		}
		
		public void update(GameObject mainGubbe) {
			for (int i=0;i<mainPod.Length;i++) {
				if (mainPod[i].active)
					mainPod[i].update(mainGubbe);
			}
		}
		
		public void fire(float mirror) {
			for (int i=0;i<mainPod.Length;i++) {
				if (mainPod[i].active)
					mainPod[i].fire(mirror);
			}
		}

		public void stopFire() {
			for (int i=0;i<mainPod.Length;i++) {
				if (mainPod[i].active)
					mainPod[i].stopFire();
			}
		}

		public void reCreate(Engine engine, GameObject mainGubbe) {
			mainPodInit.position.x = mainGubbe.position.x-16f;
			mainPodInit.position.y = mainGubbe.position.y-48f;
			mainPodInit.movement.speed = 1f;
			mainPodInit.movement.angle = 0f;

			for (int i=0;i<mainPod.Length;i++) {
				if (mainPod[i].active)
					mainPod[i].set(engine, podName, mainPodInit, script, xPos[i], yPos[i]);
			}
		}
	}
}
