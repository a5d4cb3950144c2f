/*
 * Steers a game object's movement angle, its facing, or both toward a target object by a fixed
 * step per update. The target is either the object closest to it or a fixed index in a
 * RunningGameObjectCollection. Angles wrap at 360.
 */
using com.alrania.engine.util;
using com.alrania.engine.gameobject;

namespace com.alrania.engine.util
{
	public class Aim
	{
		/// <summary>
		/// Bit flags tested with &amp;: 1 steers movement, 2 steers facing, and 3 sets both bits.
		/// </summary>
		public static int TYPE_MOVEMENT = 1;
		public static int TYPE_FACING = 2;
		public static int TYPE_MOVEMENT_FACING = 3;
		
		public static int TARGET_TYPE_CLOSEST_OBJECT = 0;
		public static int TARGET_TYPE_OBJECT = 1;
		
		public bool active = false;
		public int type;
		public int targetType;
		public float speed;
		private RunningGameObjectCollection targetGameObjects;
		private int objectNumber;
		
		private V2 tmpVector = new V2();
		private GameObject tmpGo;
		
		/// <summary>
		/// Copies the settings, including the reference to the same target collection.
		/// </summary>
		public void init(Aim aim) {
			active = aim.active;
			type = aim.type;
			targetType = aim.targetType;
			speed = aim.speed;
			targetGameObjects = aim.targetGameObjects;
			objectNumber = aim.objectNumber;
		}
		
		public void init(int targetType, int type, float speed, RunningGameObjectCollection targetGameObjects, int objectNumber) {
			this.active = true;
			this.targetType = targetType;
			this.type = type;
			this.speed = speed;
			this.targetGameObjects = targetGameObjects;
			this.objectNumber = objectNumber;
		}
		
		public void update (GameObject gameObject) {
			if (!active) return;
			
			if (targetType == TARGET_TYPE_CLOSEST_OBJECT) {
				tmpGo = targetGameObjects.getClosestObject(gameObject.position);
			} else {
				tmpGo = targetGameObjects.get(objectNumber);
			}
			
			// No target found means no steering this update.
			if (tmpGo == null) return;
			
			// The vector runs from the target's collision position to this object's position.
			tmpVector.set(gameObject.position, tmpGo.getCollisionPosition());
			float direction = tmpVector.getAngle();
			
			if ((type & TYPE_MOVEMENT) != 0) {
				// Each update turns by exactly speed toward the target, so the angle can overshoot
				// and jitter once it gets within one step.
				gameObject.movement.angle += getClosestRotationDirection(gameObject.movement.angle, direction) * speed;
			}
			
			if ((type & TYPE_FACING) != 0) {
				gameObject.rotation += getClosestRotationDirection(gameObject.rotation, direction) * speed;
			}
		}
		
		/// <summary>
		/// Returns +1, -1 or 0 for the shorter way from a0 to a1. For angles within 0 to 360, the
		/// difference is folded into -180 up to 180. Example: a0 350 and a1 10 give 340, folded to
		/// -20, so the result is +1 and the angle increases through 360 to 10.
		/// </summary>
		private float getClosestRotationDirection(float a0, float a1) {
			float diff = (a0 % 360) - (a1 % 360);
			if (diff >= 180) {diff -= 360;}
			if (diff < -180) {diff += 360;}
			
			if (diff > 0) return -1;
			if (diff < 0) return 1;
			
			return 0;
		}
	}
}
