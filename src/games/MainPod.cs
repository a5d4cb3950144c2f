/*
 * Keeps one spawned game object trailing another object at a fixed offset, and switches its
 * animation between idle and firing. Every action first checks that the held object still carries
 * the pod's properties name, so a missing or changed object is left alone.
 */
using System;
using com.alrania.engine.script;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.animation;

namespace com.alrania.engine.games
{
	
	public class MainPod
	{
		private string podName;
		public bool active = false;
		private GameObject mainPod;
		private float xRelative;
		private float yRelative;

		public void update(GameObject mainGubbe) {
			if (!isStillAMainPod())
				return;

			// Horizontal motion works through speed, which changes by 0.025 per update and is
			// clamped to -2..2 below. Vertical motion changes position directly by 0.5, so y
			// alternates around the target once it is within half a unit.
			if (mainPod.position.x<mainGubbe.position.x+xRelative)
				mainPod.movement.speed -= 0.025f;
			else
				mainPod.movement.speed += 0.025f;
			if (mainPod.position.y<mainGubbe.position.y+yRelative)
				mainPod.position.y += 0.5f;
			else
				mainPod.position.y -= 0.5f;
			
			if (mainPod.movement.speed>2f)
				mainPod.movement.speed = 2f;
			if (mainPod.movement.speed<-2f)
				mainPod.movement.speed = -2f;
		}
		
		private bool isStillAMainPod() {
			return (mainPod!=null && podName.Equals(mainPod.propertiesName));
		}
		
		public void set(Engine engine, string podName, GameObject init, Script script, float x, float y) {
			mainPod = engine.gameObjectManager.addObject(GameObjectManager.NON_INTERACTIVE, init, script);
			mainPod.animationRunnerVariables.animation = 0;
			xRelative = x;
			yRelative = y;
			active = true;
			this.podName = podName;
		}
		
		public void fire(float mirror) {
			if (!isStillAMainPod())
				return;

			mainPod.mirrored.x = mirror;
			mainPod.animationRunnerVariables.setAnimation(1, AnimationRunnerVariables.LOOP);
		}

		public void stopFire() {
			if (!isStillAMainPod())
				return;

			mainPod.animationRunnerVariables.setAnimation(0, AnimationRunnerVariables.LOOP);
		}

		/// <summary>
		/// Active is cleared even when the object no longer matches, so the collection treats this
		/// slot as free either way.
		/// </summary>
		public void deActivate() {
			stopFire();
			active = false;
			
			if (!isStillAMainPod())
				return;

			mainPod.active = false;
		}
	}
}
