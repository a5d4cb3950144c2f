/*
 * Maps script property names to integer codes and applies set, add, multiply, random-add and read
 * operations to the matching field of a game object, its script variables or the runner's global
 * events. The name constructor resolves text to a code once. Each operation then branches on that
 * code and quietly ignores any code it has no branch for, so an unknown name (code -1) changes
 * nothing. Values come in through ValueInterface and are read as float, int or boolean depending
 * on the target.
 */
using System;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;

namespace com.alrania.engine.script.util
{
	public class Property
	{
		/// <summary>
		/// Each code is the index of its name in properties below, so the constants and the array
		/// must stay in the same order.
		/// </summary>
		public const int POS_X = 0;
		public const int POS_Y = 1;
		public const int SPEED = 2;
		public const int FACING = 3;
		public const int DIRECTION = 4;
		public const int AIM = 5;
		public const int ANIMATION_MIRROR_X = 6;
		public const int ANIMATION_MIRROR_Y = 7;
		public const int ANIMATION = 8;
		public const int FORCED_JUMP = 9;
		public const int JUMP = 10;
		public const int DROP = 11;
		public const int EVENT_0 = 12;
		public const int EVENT_1 = 13;
		public const int EVENT_2 = 14;
		public const int EVENT_3 = 15;
		public const int EVENT_4 = 16;
		public const int CAMERA_MOVE = 17;
		public const int GRAVITY = 18;
		public const int VAR_0 = 19;
		public const int VAR_1 = 20;
		public const int VAR_2 = 21;
		public const int VAR_3 = 22;
		public const int VAR_4 = 23;
		public const int POS_Z = 24;

		/// <summary>
		/// POS_Z sits last at index 24, after the variables, matching its constant.
		/// </summary>
		public static string[] properties = {
			"pos_x",
			"pos_y",
			"speed",
			"facing",
			"direction",
			"aim",
			"animation_mirror_x",
			"animation_mirror_y",
			"animation",
			"forced_jump",
			"jump",
			"drop",
			"event_0",
			"event_1",
			"event_2",
			"event_3",
			"event_4",
			"camera_move",
			"gravity",
			"var_0",
			"var_1",
			"var_2",
			"var_3",
			"var_4",
			"pos_z"
		};
		
		public int type;
		
		private string propertyText = "";
		
		/// <summary>
		/// Names are tested in array order and the first hit wins. The mirror names at 6 and 7 are
		/// therefore tested before plain animation at 8. If nothing matches, type stays -1. For
		/// example, event_1 resolves to 13.
		/// </summary>
		public Property (string propertyString, ValueInterface value) {
			type = -1;
			for (int a = 0; a < properties.Length; a ++) {
				if (StaticHolder.StringFunctions.contains(propertyString, properties[a])) {
					type = a;
					return;
				}
			}
		}
		
		public Property (string propertyText) {
			this.propertyText = propertyText;
		}
		
		/// <summary>
		/// Takes a code directly, with no check against the 0 to 24 range.
		/// </summary>
		public Property (int type) {
			this.type = type;
		}
		
		/// <summary>
		/// Only the branch for the current code evaluates value. Event and camera targets read it
		/// as a boolean, so any non-zero Value gives true. Animation reads it as an int, and every
		/// other target reads it as a float. The event flags live on scriptRunner, so a write here
		/// is seen by every object that runner drives.
		/// </summary>
		public void set (ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner) {
			if (type == VAR_0) {
				gameObject.scriptHolder.variable0 = value.getFloatValue(gameObject, scriptRunner);
			} else if (type == VAR_1) {
				gameObject.scriptHolder.variable1 = value.getFloatValue(gameObject, scriptRunner);
			} else if (type == VAR_2) {
				gameObject.scriptHolder.variable2 = value.getFloatValue(gameObject, scriptRunner);
			} else if (type == VAR_3) {
				gameObject.scriptHolder.variable3 = value.getFloatValue(gameObject, scriptRunner);
			} else if (type == VAR_4) {
				gameObject.scriptHolder.variable4 = value.getFloatValue(gameObject, scriptRunner);
			} else if (type == EVENT_0) {
				scriptRunner.globalEvents.events[0] = value.isBooleanValue(gameObject, scriptRunner);
			} else if (type == EVENT_1) {
				scriptRunner.globalEvents.events[1] = value.isBooleanValue(gameObject, scriptRunner);
			} else if (type == EVENT_2) {
				scriptRunner.globalEvents.events[2] = value.isBooleanValue(gameObject, scriptRunner);
			} else if (type == EVENT_3) {
				scriptRunner.globalEvents.events[3] = value.isBooleanValue(gameObject, scriptRunner);
			} else if (type == EVENT_4) {
				scriptRunner.globalEvents.events[4] = value.isBooleanValue(gameObject, scriptRunner);
			} else if (type == CAMERA_MOVE) {
				scriptRunner.globalEvents.cameraMove = value.isBooleanValue(gameObject, scriptRunner);
			} else if (type == POS_X) {
				gameObject.position.x = value.getFloatValue(gameObject, scriptRunner);
			} else if (type == POS_Y) {
				gameObject.position.y = value.getFloatValue(gameObject, scriptRunner);
			} else if (type == POS_Z) {
				gameObject.z = value.getFloatValue(gameObject, scriptRunner);
			} else if (type == FACING) {
				gameObject.rotation = value.getFloatValue(gameObject, scriptRunner);
			} else if (type == DIRECTION) {
				gameObject.movement.angle = value.getFloatValue(gameObject, scriptRunner);
			} else if (type == SPEED) {
				gameObject.movement.speed = value.getFloatValue(gameObject, scriptRunner);
			} else if (type == ANIMATION) {
				gameObject.animationRunnerVariables.setAnimation(value.getIntValue(gameObject, scriptRunner));
			} else if (type == ANIMATION_MIRROR_X) {
				gameObject.mirrored.x = value.getFloatValue(gameObject, scriptRunner);
			} else if (type == ANIMATION_MIRROR_Y) {
				gameObject.mirrored.y = value.getFloatValue(gameObject, scriptRunner);
			} else if (type == FORCED_JUMP) {
				// The jump types evaluate the value and pass it on; the forced and plain jumps
				// differ only in the boolean flag given to initiateJump.
				gameObject.gravityRunner.initiateJump(gameObject, value.getFloatValue(gameObject, scriptRunner), true);
			} else if (type == JUMP) {
				gameObject.gravityRunner.initiateJump(gameObject, value.getFloatValue(gameObject, scriptRunner), false);
			} else if (type == DROP) {
				gameObject.gravityRunner.drop(gameObject, value.getFloatValue(gameObject, scriptRunner));
			} else if (type == GRAVITY) {
				// Turning gravity on re-initialises the gravity runner before activating it;
				// turning it off only clears the flag.
				if (value.isBooleanValue(gameObject, scriptRunner)) {
					gameObject.gravityRunner.init(gameObject.gravityRunner, gameObject);
					gameObject.gravityRunner.active = true;
				} else {
					gameObject.gravityRunner.active = false;
				}
			}
		}
		
		/// <summary>
		/// Adds for the six position and movement targets and the five variables; other codes are
		/// ignored. Example: speed 2 plus a value of 0.5 gives 2.5.
		/// </summary>
		public void add (ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner) {
			if (type == POS_X) {
				gameObject.position.x += value.getFloatValue(gameObject, scriptRunner);
			} else if (type == POS_Y) {
				gameObject.position.y += value.getFloatValue(gameObject, scriptRunner);
			} else if (type == POS_Z) {
				gameObject.z += value.getFloatValue(gameObject, scriptRunner);
			} else if (type == FACING) {
				gameObject.rotation += value.getFloatValue(gameObject, scriptRunner);
			} else if (type == DIRECTION) {
				gameObject.movement.angle += value.getFloatValue(gameObject, scriptRunner);
			} else if (type == SPEED) {
				gameObject.movement.speed += value.getFloatValue(gameObject, scriptRunner);
			} else if (type == VAR_0) {
				gameObject.scriptHolder.variable0 += value.getFloatValue(gameObject, scriptRunner);
			} else if (type == VAR_1) {
				gameObject.scriptHolder.variable1 += value.getFloatValue(gameObject, scriptRunner);
			} else if (type == VAR_2) {
				gameObject.scriptHolder.variable2 += value.getFloatValue(gameObject, scriptRunner);
			} else if (type == VAR_3) {
				gameObject.scriptHolder.variable3 += value.getFloatValue(gameObject, scriptRunner);
			} else if (type == VAR_4) {
				gameObject.scriptHolder.variable4 += value.getFloatValue(gameObject, scriptRunner);
			}
		}
		
		/// <summary>
		/// Writes the current state into value rather than returning it. The animation int is
		/// stored as a float. The jump, forced-jump and drop codes have no branch, so value is left
		/// as it was.
		/// </summary>
		public void get (ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner) {
			if (type == VAR_0) {
				value.setFloatValue(gameObject.scriptHolder.variable0);
			} else if (type == VAR_1) {
				value.setFloatValue(gameObject.scriptHolder.variable1);
			} else if (type == VAR_2) {
				value.setFloatValue(gameObject.scriptHolder.variable2);
			} else if (type == VAR_3) {
				value.setFloatValue(gameObject.scriptHolder.variable3);
			} else if (type == VAR_4) {
				value.setFloatValue(gameObject.scriptHolder.variable4);
			} else if (type == EVENT_0) {
				value.setBooleanValue(scriptRunner.globalEvents.events[0]);
			} else if (type == EVENT_1) {
				value.setBooleanValue(scriptRunner.globalEvents.events[1]);
			} else if (type == EVENT_2) {
				value.setBooleanValue(scriptRunner.globalEvents.events[2]);
			} else if (type == EVENT_3) {
				value.setBooleanValue(scriptRunner.globalEvents.events[3]);
			} else if (type == EVENT_4) {
				value.setBooleanValue(scriptRunner.globalEvents.events[4]);
			} else if (type == CAMERA_MOVE) {
				value.setBooleanValue(scriptRunner.globalEvents.cameraMove);
			} else if (type == POS_X) {
				value.setFloatValue(gameObject.position.x);
			} else if (type == POS_Y) {
				value.setFloatValue(gameObject.position.y);
			} else if (type == POS_Z) {
				value.setFloatValue(gameObject.z);
			} else if (type == FACING) {
				value.setFloatValue(gameObject.rotation);
			} else if (type == DIRECTION) {
				value.setFloatValue(gameObject.movement.angle);
			} else if (type == SPEED) {
				value.setFloatValue(gameObject.movement.speed);
			} else if (type == ANIMATION) {
				value.setFloatValue(gameObject.animationRunnerVariables.animation);
			} else if (type == ANIMATION_MIRROR_X) {
				value.setFloatValue(gameObject.mirrored.x);
			} else if (type == ANIMATION_MIRROR_Y) {
				value.setFloatValue(gameObject.mirrored.y);
			} else if (type == GRAVITY) {
				value.setBooleanValue(gameObject.gravityRunner.active);
			}
		}

		/// <summary>
		/// Scales only position, facing, direction and speed; a factor of 0 zeroes the field.
		/// </summary>
		public void mul(ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner)
		{
			if (type == POS_X) {
				gameObject.position.x *= value.getFloatValue(gameObject, scriptRunner);
			} else if (type == POS_Y) {
				gameObject.position.y *= value.getFloatValue(gameObject, scriptRunner);
			} else if (type == POS_Z) {
				gameObject.z *= value.getFloatValue(gameObject, scriptRunner);
			} else if (type == FACING) {
				gameObject.rotation *= value.getFloatValue(gameObject, scriptRunner);
			} else if (type == DIRECTION) {
				gameObject.movement.angle *= value.getFloatValue(gameObject, scriptRunner);
			} else if (type == SPEED) {
				gameObject.movement.speed *= value.getFloatValue(gameObject, scriptRunner);
			}
		}

		public void addRandom(ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner)
		{
			// Drawn once per call before dispatch. Example: random 0.25 with a value of 8 adds 2
			// to the chosen field.
			float random = (float) StaticHolder.Math.random();
			
			if (type == POS_X) {
				gameObject.position.x += random * value.getFloatValue(gameObject, scriptRunner);
			} else if (type == POS_Y) {
				gameObject.position.y += random * value.getFloatValue(gameObject, scriptRunner);
			} else if (type == POS_Z) {
				gameObject.z += random * value.getFloatValue(gameObject, scriptRunner);
			} else if (type == FACING) {
				gameObject.rotation += random * value.getFloatValue(gameObject, scriptRunner);
			} else if (type == DIRECTION) {
				gameObject.movement.angle += random * value.getFloatValue(gameObject, scriptRunner);
			} else if (type == SPEED) {
				gameObject.movement.speed += random * value.getFloatValue(gameObject, scriptRunner);
			}
		}

		public string getText()
		{
			return propertyText;
		}
	}
}
