/*
 * Describes one spawn point on an animation joint. load reads its settings from a stream and
 * builds a template GameObject from the named .g2d properties. check is called with the joint's
 * accumulated position, direction and tick; when the emitter fires, it passes the template to
 * GameObjectManager.emitObject. Each firing reuses that one template instance and repositions it
 * through getGameObject. mirrorX and mirrorY flip the emitter along with its joint.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.util;

namespace com.alrania.engine.gameobject {
	public class Emitter
	{
		/// <summary>
		/// Trigger codes stored in type. The first three fire by tick in check, and any type also
		/// fires when it equals the overrideType passed to check.
		/// </summary>
		public const int ONCE = 0;
		public const int REPEATING_IMMEDIATE = 1;
		public const int REPEATING_DELAYED = 2;
		public const int ON_GLOBAL_EVENT = 3;
		public const int ON_DESTROYED = 4;
		public const int ON_HIT = 5;
		public int type;
		public GameObject gameObject; 
		public V2 position;
		public float direction;
		public bool absoluteDirection;
		public float speed;
		public int atTime;
		public string eventName;
		/// <summary>
		/// Per-axis sign multipliers, 1 or -1, copied onto the emitted object and toggled by
		/// mirrorX and mirrorY.
		/// </summary>
		V2 mirrored = new V2();
		public com.alrania.engine.script.Script script;		
		
		private string filename;
		
		/// <summary>
		/// The reads follow the stream's field order, so reordering them shifts every value read
		/// after them, including the joints read next.
		/// </summary>
		public void load (Stream istream, GameObjectPropertiesCollection gameObjectPropertiesCollection) {
			filename = istream.readString() + ".g2d";
			GameObjectProperties gameObjectProperties = gameObjectPropertiesCollection.add(filename);
			gameObject = new GameObject();
			gameObject.setProperties(gameObjectProperties);
			script = gameObjectProperties.defaultScript;
			type = istream.readInt();
			position = new V2();
			position.x = istream.readFloat();
			position.y = istream.readFloat();
			direction = istream.readFloat();
			absoluteDirection = istream.readInt() == 1;
			speed = istream.readFloat();
			atTime = istream.readInt();
			eventName = istream.readString();
			mirrored.x = 1;
			mirrored.y = 1;
		}

		public void copy (Emitter copy) {
			type = copy.type;
			// The template object is shared rather than duplicated, so copies emit through the
			// same instance.
			gameObject = copy.gameObject;
			position = new V2();
			position.x = copy.position.x;
			position.y = copy.position.y;
			direction = copy.direction;
			absoluteDirection = copy.absoluteDirection;
			speed = copy.speed;
			atTime = copy.atTime;
			eventName = copy.eventName;
			mirrored.x = copy.mirrored.x;
			mirrored.y = copy.mirrored.y;
			script = copy.script;
			filename = copy.filename;
		}
		
		/// <summary>
		/// Overwrites the shared template. The angle is the caller's direction plus this emitter's,
		/// or only this emitter's when absoluteDirection is set. The local offset is rotated by the
		/// caller's direction before x and y are added.
		/// </summary>
		private GameObject getGameObject (float x, float y, float direction) {
			gameObject.movement.angle = direction + this.direction;			
			if (absoluteDirection)
				gameObject.movement.angle = this.direction;
			gameObject.movement.speed = speed;			
			gameObject.position.x = position.x;
			gameObject.position.y = position.y;
			gameObject.position.rotate(direction);
			gameObject.position.x += x;
			gameObject.position.y += y;
			gameObject.mirrored.x = mirrored.x;
			gameObject.mirrored.y = mirrored.y;
			return gameObject;
		}
		
		public void check (int overrideType, float x, float y, float direction, int time, GameObjectManager gameObjectManager, GameObject createdBy) {
			bool emit = false;
			
			if (type == ONCE && atTime == time) emit = true;
			// With atTime 30, this type fires at ticks 0, 30 and 60, and the delayed type fires at
			// 30 and 60. An atTime of zero makes the modulo throw.
			if (type == REPEATING_IMMEDIATE && time % atTime == 0) emit = true;
			if (type == REPEATING_DELAYED && time != 0 && time % atTime == 0) emit = true;			
			
			if (type == overrideType) emit = true;

			if (emit) {
				gameObjectManager.emitObject(gameObject.objectType, getGameObject(x, y, direction), script, createdBy);
			}			
		}	
		
		/// <summary>
		/// Calling this twice restores every value it changes.
		/// </summary>
		public void mirrorX () {
			mirrored.x = -mirrored.x;
			// Mirrors an angle in degrees, for example 30 becomes 150.
			direction = 180 - direction;
			position.x = -position.x;
		}
		
		public void mirrorY () {
			mirrored.y = -mirrored.y;
			// Mirrors an angle in degrees vertically, for example 30 becomes -30.
			direction = -direction;			
			position.y = -position.y;
		}
		
		/// <summary>
		/// position must already exist, as it does after load or copy. This copies into that vector
		/// rather than replacing it.
		/// </summary>
		public void set (Emitter emitter) {
			mirrored.x = emitter.mirrored.x;
			mirrored.y = emitter.mirrored.y;
			direction = emitter.direction;
			position.x = emitter.position.x;
			position.y = emitter.position.y;
		}
	}
}
