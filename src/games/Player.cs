/*
 * Holds one player's game state (lives in shieldPower, score, fire power, secondary weapon,
 * movement ability) and drives that player's character each frame. A round begins with clear() and
 * then makeMainEnterStage, which adds an inactive placeholder character and requests an entry
 * sphere. The next update spawns the sphere, counts it down and then creates the real character.
 * update reads input for walking, dashing, jumping and firing, keeps the character inside the
 * camera, and scrolls the shared background position. checkIfHit handles deaths and pickups, the
 * fire callbacks tune newly created projectiles, and drawHud draws the score and bars.
 */
using System;
using com.alrania.engine.script;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.util;
using com.alrania.engine.windowsystem;
using Microsoft.Xna.Framework;
using com.alrania.engine.adapters;

namespace com.alrania.engine.games {
	public class Player {
		/// <summary>
		/// Number of frames that fire stays true after one fire press. It is a public static field
		/// rather than a const, so other code can change it at runtime.
		/// </summary>
		public static int FIRECOUNTER_MAX = 30;
	 	/// <summary>
	 	/// Weapon ids. NONE is -1, so getSecondaryWeaponText adds 1 to index secondaryWeaponText,
	 	/// where entry 0 is "-".
	 	/// </summary>
	 	public const int NONE = -1;
		public const int GRENADE = 0;
		public const int LASER = 1;
		public const int HOMING = 2;
		public const int ROCKET = 3;

		/// <summary>
		/// Frames between makeDead and the decision in update to respawn the player or end the
		/// game.
		/// </summary>
		public const int DEAD_COUNTER = 180;
		/// <summary>
		/// Length of the entry sphere countdown and of the post-spawn flashing. At one third of it
		/// (60 frames) the sphere countdown clears enemies and enemy bullets.
		/// </summary>
		public const int DEAD_FLASH_COUNTER = 180;
		/// <summary>
		/// Dash length in frames. At 3 px per frame a dash covers 90 px.
		/// </summary>
		private const int DASH_INIT_TIME = 30;

		public const int DEFAULT_MOVE_SPEED = 1;

		/// <summary>
		/// Ability ids that index abilityText directly: 0 gives "-", 1 gives "jump", 2 gives
		/// "dash".
		/// </summary>
		private const int ABILITY_NONE = 0;
		private const int ABILITY_JUMP = 1;
		private const int ABILITY_DASH = 2;

		/// <summary>
		/// Horizontal step in pixels per frame, also used as the background scroll step.
		/// </summary>
		private int mainCharacterSpeed = DEFAULT_MOVE_SPEED;
		public int currentSecondaryWeapon = NONE;
		/// <summary>
		/// Remaining lives. checkIfHit caps the value at 3, and drawHud shows it as a three-point
		/// bar.
		/// </summary>
		public int shieldPower = 3;
		/// <summary>
		/// Starts true, so isDead() holds until clear() starts a game.
		/// </summary>
		private bool gameOver = true;
		
		/// <summary>
		/// Cooldown for secondary fire. update lowers it every frame it runs past the dying checks,
		/// and it may go below zero; firing needs a value of 0 or less.
		/// </summary>
		public int lastFiredSecondaryWeaponCounter;
		private string[] secondaryWeaponText			= new string[] {"-", "grenade", "laser", "homing", "rocket"};
		private string[] abilityText					= new string[] {"-", "jump", "dash"};
		/// <summary>
		/// update uses index 1 when the jump ability is held and index 0 otherwise.
		/// </summary>
		private float[] jumpPowerValues				= new float[] {5f, 5.7f, 6.5f, 7f};
		/// <summary>
		/// Whether this player slot is in play. While false, spawning does nothing, isDead() is
		/// true and the HUD shows the join prompt.
		/// </summary>
		public bool active;

		public GameObject smartBomb;
		public GameObject mainSphereObject;
		/// <summary>
		/// The object returned by the game object manager for the current character; it is replaced
		/// on every respawn or entry.
		/// </summary>
		public GameObject mainGubbe;
		private Script mainGubbeScript		= new Script();
		
		public int score;
		private GameObjectProperties mainProp;
		private GameObject mainCharacter;
		private Script homingScript;
		/// <summary>
		/// Window names chosen by a hostage's extraInteger in checkIfHit.
		/// </summary>
		private string[] hostageDialogs 		= new string[] {"dialog_1", "dialog_2", "dialog_3", "dialog_4", "dialog_5", "dialog_6", "dialog_7", "dialog_8"};

		/// <summary>
		/// Frames left of the death countdown; any value above 0 means the player is dying.
		/// </summary>
		public int dead;
		/// <summary>
		/// Fire power from 0 to 3. checkIfHit caps it, and fireCreated maps it to bullet stats.
		/// </summary>
		public int firePower;
		/// <summary>
		/// Frames of invulnerability against enemy contact, during which the character flickers.
		/// </summary>
		public int undeadFlashingCounter;
		
		/// <summary>
		/// Spawn offset from the background x; spawn height comes from the map's lowest standable
		/// point at that x.
		/// </summary>
		private int startX;
		private int startY;
		private int abilityType;
		private int fireCounter;
		/// <summary>
		/// Set only while the character stands with UP released, so holding UP through a landing
		/// does not start a new jump.
		/// </summary>
		private bool jumpIsOk;
		private MainPodCollection mainPodCollection;
		private int playerNumber;
		
		/// <summary>
		/// Frames left of the entry sphere sequence.
		/// </summary>
		private int mainSphereCounter;
		private GameObject mainSphere;
		/// <summary>
		/// Request flag that the next update consumes to spawn the sphere.
		/// </summary>
		private bool createMainSphere;
		private Script mainSphereScript;

		/// <summary>
		/// Double-tap windows in frames; a second unrepeated press while the window is above 0
		/// starts a dash.
		/// </summary>
		private int lastLeftPressTimer;
		private int lastRightPressTimer;

		/// <summary>
		/// Frames of dash left; dashDir is +1 for right and -1 for left.
		/// </summary>
		private int dash;
		private int dashDir;

		public Player(GameObjectProperties mainProp, string podPropName, int startX, int startY, GameObjectPropertiesCollection gameObjectPropertiesCollection, int playerNumber, ScriptCollection scriptCollection) {	
			// The sphere, smart bomb and mainCharacter objects are built once and reused as
			// templates for every add to the manager.
			mainSphere		= new GameObject();
			mainSphere.setProperties(gameObjectPropertiesCollection.add("main_sphere.g2d"));
			smartBomb		= new GameObject();
			smartBomb.setProperties(gameObjectPropertiesCollection.add("smart_bomb.g2d"));
			

			this.mainProp						= mainProp;
			mainCharacter						= new GameObject();
			this.startX						= startX;
			this.startY						= startY;
			this.playerNumber					= playerNumber;
			
			mainPodCollection					= new MainPodCollection(podPropName, gameObjectPropertiesCollection);

			mainSphereScript					= scriptCollection.get("main_sphere.txt");
			homingScript						= scriptCollection.get("main_homing.txt");
		}
		
		/// <summary>
		/// Called once per frame. The order of steps matters: sphere spawning, the dying counters
		/// and respawn run before the early returns, and input handling runs only when a live
		/// character belongs to this player.
		/// </summary>
		public void update(WindowInputHelper inputAdapter, Engine engine, V2 backgroundPosition, Oscar oscar) {
			bool fire							= false;
			bool look							= false;
			bool idle						= true;
			
			if (isPlayer(mainGubbe)) {
				// Pods follow the character only while mainGubbe is still this player's object.
				mainPodCollection.update(mainGubbe);
			}
			
			if (createMainSphere) {
				mainSphere.position.x			= backgroundPosition.x + startX;
				// The sphere starts 960 px above the ground at the spawn x; for example, a ground
				// y of 180 gives a y of -780.
				mainSphere.position.y			= engine.getScene().getMap().getLowestStandableForXPosition(backgroundPosition.x + startX) - 960;
	
				mainSphereObject				= engine.gameObjectManager.addObject(GameObjectManager.NON_INTERACTIVE, mainSphere, mainSphereScript);
				createMainSphere				= false;						
				mainSphereCounter				= DEAD_FLASH_COUNTER;						
			}
			
			// if dead, return
			if (isDead()) {
				return;
			}			
			
			// Sphere countdown. At 60 it clears enemies and enemy bullets. At 0 it creates the
			// real character only when no death countdown runs (stage entry). After a death, the
			// dead branch below does the respawn instead.
			if (mainSphereCounter > 0) {
				mainSphereCounter--;
				
				if (mainSphereCounter == DEAD_FLASH_COUNTER / 3) {
					engine.gameObjectManager.smartBomb(200, GameObjectManager.ENEMY, null);
					engine.gameObjectManager.smartBomb(200, GameObjectManager.ENEMY_BULLET, null);
				} else if (mainSphereCounter == 0 && dead == 0) {
					if (isPlayer(mainGubbe)) {
						mainGubbe.active				= false;						
					}
					createAndAddMainCharacter(engine, backgroundPosition);
					undeadFlashingCounter			= DEAD_FLASH_COUNTER;						
					fireCounter						= 0;						
				}
			}

			if (undeadFlashingCounter > 0) {
				undeadFlashingCounter--;
				
				if (isPlayer(mainGubbe)) {
					if (undeadFlashingCounter == 0) {
						mainGubbe.alpha				= 1f;
					} else {
						// Integer modulo alternates alpha between 1 and 0 each frame; for example,
						// 179 gives 1 and 178 gives 0. Alpha is restored to 1 when the counter
						// ends.
						mainGubbe.alpha				= undeadFlashingCounter % 2;
					}
				}				
			}
			
			if (dead > 0) {
				dead--;
				
				// When the death countdown ends, a remaining life respawns the character at once
				// and resets power, dash, weapon and ability. With no lives left, the score goes
				// to the hiscore list and gameOver stops all later updates.
				if (dead == 0) {
					if (shieldPower > 0) {
						if (isPlayer(mainGubbe)) {
							mainGubbe.active				= false;						
						}
						mainPodCollection.clear();						
						createAndAddMainCharacter(engine, backgroundPosition);
						undeadFlashingCounter			= DEAD_FLASH_COUNTER;
						firePower						= 0;
						dash							= 0;						
						fireCounter						= 0;		
						abilityType						= ABILITY_NONE;				
						currentSecondaryWeapon			= NONE;						
					} else {
						oscar.addToHiscore(playerNumber, score, engine);
						
						gameOver						= true;
						return;
					}
				}
			}

			lastFiredSecondaryWeaponCounter--;

			// Stops here while the character is missing, has been replaced or is dead, for example
			// the placeholder added by makeMainEnterStage.
			if (!isPlayer(mainGubbe) || mainGubbe.dead) {
				return;
			}
			
			// needed if hit during dash
			if (dash > 0) {
				// DASH_INIT_TIME is seen only on the first dash frame, so animation 8 starts once.
				// Gravity is off for the dash and comes back on its last frame.
				if (dash == DASH_INIT_TIME) {
					mainGubbe.animationRunnerVariables.setAnimation(8);
				}
				
				dash--;
				mainGubbe.position.x				+= 3 * dashDir;
				mainGubbe.gravityRunner.active 	= false;
				if (dash == 0) {
					mainGubbe.gravityRunner.active	= true;
				}
 
			}

			// fire and look can only become true when not dashing. After the last fire press, fire
			// stays true for FIRECOUNTER_MAX frames.
			if (dash == 0) {
				// setting fireCounter to max when pressing space or enter					
				if (inputAdapter.isPressedUnrepeated(WindowInputHelper.FIRE_1) || inputAdapter.isPressedUnrepeated(WindowInputHelper.FIRE_2)) {
					fireCounter						= FIRECOUNTER_MAX;					
				} 
				
				if (fireCounter > 0) {
					fireCounter--;
					fire							= true;					
				} else {
					fire							= false;
				}
				
				if (inputAdapter.isPressed(WindowInputHelper.DOWN)) {
					look							= true;
				} 
			}
			
			if (inputAdapter.isPressed(WindowInputHelper.RIGHT) && dash == 0) {
				mainGubbe.mirrored.x				= 1;
				
				if (inputAdapter.isPressedUnrepeated(WindowInputHelper.RIGHT)) {
					// The timer is still above 0 when the previous unrepeated press came within 15
					// frames; for example, presses 10 frames apart leave 5 and start a dash if the
					// dash ability is held.
					if (lastRightPressTimer != 0 && abilityType == ABILITY_DASH) {
						dash						= DASH_INIT_TIME;
						dashDir						= 1;
					}
					lastRightPressTimer				= 15;
				}
				
				// Holding DOWN turns the character without moving it. rightEdgeCheck blocks steps
				// past the camera width.
				if (!look) {
					if (!rightEdgeCheck(backgroundPosition, oscar, engine)) {
						mainGubbe.position.x		+= mainCharacterSpeed;
					} 
					
					idle						= false;					
					
					if (fire) {				
						mainGubbe.animationRunnerVariables.setAnimationKeepFrame(6, AnimationRunnerVariables.LOOP, 0);	
					} else if (mainGubbe.gravityRunner.isStanding()) {
						mainGubbe.animationRunnerVariables.setAnimationKeepFrame(0, AnimationRunnerVariables.LOOP, 6);				
					}						
				}
			} else if (inputAdapter.isPressed(WindowInputHelper.LEFT) && dash == 0) {
				mainGubbe.mirrored.x				= -1;
				
				if (inputAdapter.isPressedUnrepeated(WindowInputHelper.LEFT)) {
					if (lastLeftPressTimer != 0 && abilityType == ABILITY_DASH) {
						dash						= DASH_INIT_TIME;
						dashDir						= -1;
					}
					lastLeftPressTimer				= 15;
				}				

				if (!look) {
					// Moving left is allowed only while the character is right of the screen's
					// left edge (the background x).
					if (mainGubbe.position.x - backgroundPosition.x > 0) {
						mainGubbe.position.x		-= mainCharacterSpeed;
					} 
					
					idle						= false;					

					if (fire) {				
						mainGubbe.animationRunnerVariables.setAnimationKeepFrame(6, AnimationRunnerVariables.LOOP, 0);	
					} else if (mainGubbe.gravityRunner.isStanding()) {
						mainGubbe.animationRunnerVariables.setAnimationKeepFrame(0, AnimationRunnerVariables.LOOP, 6);				
					}						
				}
			}
			
			// The timers count down after the press checks, so a new press starts the window at
			// the full 15.
			if (lastRightPressTimer > 0) {
				lastRightPressTimer--;
			}
			
			if (lastLeftPressTimer > 0) {
				lastLeftPressTimer--;
			}

			
			// not able to do anything special when dashing!
			if (dash == 0) {
				// DOWN plus a fresh UP while standing calls drop; DOWN alone chooses a firing or
				// crouch-style animation.
				if (look && mainGubbe.gravityRunner.isStanding()) {
					if (inputAdapter.isPressedUnrepeated(WindowInputHelper.UP)) {
						mainGubbe.gravityRunner.drop(mainGubbe, 8);
						idle				= false;					
					} else if (fire) {
						mainGubbe.animationRunnerVariables.setAnimation(7, AnimationRunnerVariables.LOOP);
						idle				= false;					
					} else {
						mainGubbe.animationRunnerVariables.setAnimationStartOrAtEnd(3, AnimationRunnerVariables.ONCE_STAND, 7);					
						idle				= false;					
					}									
				} else if (inputAdapter.isPressed(WindowInputHelper.UP)) {
					// && binds tighter than ||, so the test means airborne, or standing with
					// jumpIsOk. While airborne, holding UP keeps calling initiateJump; releasing
					// UP calls stopJump.
					if (!mainGubbe.gravityRunner.isStanding() || mainGubbe.gravityRunner.isStanding() && jumpIsOk) {
						mainGubbe.gravityRunner.initiateJump(mainGubbe, jumpPowerValues[abilityType == ABILITY_JUMP ? 1 : 0], false);
						idle				= false;											
					}
					jumpIsOk					= false;					
				
					if (fire) {
						mainGubbe.animationRunnerVariables.setAnimation(6, AnimationRunnerVariables.LOOP, 6);
					}				
				} else {
					if (mainGubbe.gravityRunner.isStanding()) {
						jumpIsOk				= true;
					}					
						
					mainGubbe.gravityRunner.stopJump(mainGubbe);
				}
			}
						
			// Clamps the character to the camera, placing it at the right edge or at the left
			// edge.
			if (rightEdgeCheck(backgroundPosition, oscar, engine)) {
				mainGubbe.position.x				= backgroundPosition.x + engine.getScene().getCameraSize().x;					
			}
			
			if (mainGubbe.position.x - backgroundPosition.x < 0) {
				mainGubbe.position.x				= backgroundPosition.x;					
			}				
			
			// idle is still true when no branch set an animation, so an idle or firing stand
			// pose is chosen.
			if (idle && dash == 0) {
				if (fire) {
					mainGubbe.animationRunnerVariables.setAnimation(5, AnimationRunnerVariables.LOOP);
				} else {		
					mainGubbe.animationRunnerVariables.setAnimation(4, AnimationRunnerVariables.LOOP);
				}									
			}

			// Pods fire in the character's facing direction (+1 or -1).
			if (fire) {
				mainPodCollection.fire(mainGubbe.mirrored.x);	
			} else {
				mainPodCollection.stopFire();					
			}
	
			// scrolling main character on screen
			
			if (mainGubbe.position.x - backgroundPosition.x > 150 && engine.getScene().globalEvents.cameraMove) {				
				backgroundPosition.x			+= mainCharacterSpeed;
				if (mainGubbe.position.x - backgroundPosition.x > 160 && engine.getScene().globalEvents.cameraMove) {
					backgroundPosition.x		+= mainCharacterSpeed;					
				}		
				if (backgroundPosition.x > oscar.mapWidth - oscar.screenWidth - 8) {
					backgroundPosition.x		= oscar.mapWidth - oscar.screenWidth - 8;
				}
			}

			// Below y 200 the character loses 1000 energy and is marked as hit by itself.
			if (mainGubbe.active && mainGubbe.position.y > 200) {
				mainGubbe.energy			-= 1000;
				mainGubbe.hit				= true;
				mainGubbe.lastHitBy			= mainGubbe;
			}
		}
		
		private bool rightEdgeCheck(V2 backgroundPosition, Oscar oscar, Engine engine) {
			// Returns true only when the check is not disabled and the character is more than one
			// camera width right of the background x.
			if (!oscar.skipRightEdgeCheck && mainGubbe.position.x - backgroundPosition.x > engine.getScene().getCameraSize().x) {
				return true;
			}
			return false;			
		}
		
		/// <summary>
		/// Reuses the mainCharacter template, placing it on the ground at the spawn x. The managed
		/// copy goes in mainGubbe, and the pods are rebuilt around it. Does nothing for an inactive
		/// slot.
		/// </summary>
		public void createAndAddMainCharacter(Engine engine, V2 backgroundPosition) {
			if (!active) return;
			
			mainCharacter.setProperties(mainProp);
			mainCharacter.mirrored.x						= 1;
			mainCharacter.position.x						= backgroundPosition.x + startX;
			mainCharacter.position.y						= engine.getScene().getMap().getLowestStandableForXPosition(backgroundPosition.x + startX);
				
			mainGubbe										= engine.gameObjectManager.addObject(GameObjectManager.MAIN, mainCharacter, mainGubbeScript);												
			mainGubbe.animationRunnerVariables.animation	= GameObject.ANIMATION_MAIN_CHARACTER;
			
			mainPodCollection.reCreate(engine, mainGubbe);
		}
		
		/// <summary>
		/// Starts a new game; gameOver becomes false, so isDead() then depends only on active.
		/// </summary>
		public void clear() {
			score							= 0;
			shieldPower						= 3;
			abilityType						= ABILITY_NONE;
			firePower						= 0;
			gameOver						= false;
			currentSecondaryWeapon			= NONE;
			
			mainPodCollection.clear();
		}

		public void fireCreated(GameObject gameObject) {		 
			// Bullet stats by fire power: 0 gives energy 50, animation 0, speed 8; 1 gives 100, 2,
			// 8; 2 gives 150, 3, 8; 3 gives 150, 3, 10. Any other value leaves the object
			// unchanged.
			if (firePower == 0) {
				gameObject.energy			= 50;
				gameObject.animationRunnerVariables.animation	= 0;
				gameObject.movement.speed	= 8;
			} else if (firePower == 1) {
				gameObject.energy			= 100;				
				gameObject.animationRunnerVariables.animation	= 2;
				gameObject.movement.speed	= 8;
			} else if (firePower == 2) {
				gameObject.energy			= 150;				
				gameObject.animationRunnerVariables.animation	= 3;
				gameObject.movement.speed	= 8;						
			} else if (firePower == 3) {
				gameObject.energy			= 150;				
				gameObject.animationRunnerVariables.animation	= 3;
				gameObject.movement.speed	= 10;						
			}				
		}
		
		/// <summary>
		/// Returns true while the cooldown runs or no weapon is held, and true after homing adds
		/// its own object. Returns false after grenade, laser or rocket configure the given object.
		/// </summary>
		public bool fireSecondaryWeaponCreated(int objectType, GameObject gameObject, GameObjectManager gameObjectManager) {			
			if (lastFiredSecondaryWeaponCounter <= 0) {
				if (currentSecondaryWeapon == GRENADE) {
					return fireGrenade(gameObject);
				} else if (currentSecondaryWeapon == LASER) {
					return fireLaser(gameObject);
				} else if (currentSecondaryWeapon == ROCKET) {
					return fireRocket(gameObject);
				} else if (currentSecondaryWeapon == HOMING) {
					return fireHoming(objectType, gameObject, gameObjectManager);
				}
			}
			return true;
		}
		
		private bool fireLaser(GameObject gameObject) {
			lastFiredSecondaryWeaponCounter		= 10;
			gameObject.movement.speed			= 12;
			gameObject.energy 					= 10;
			gameObject.scale.x	 				= 1;
			gameObject.scale.y	 				= 1;
			return false;
		}
		
		private bool fireRocket(GameObject gameObject) {
			lastFiredSecondaryWeaponCounter		= 10;
			gameObject.movement.speed			= 6;
			// The angle is 135 when facing right (+1) and 45 when facing left (-1).
			gameObject.movement.angle			= mainGubbe.mirrored.x * 45 + 90;
			gameObject.rotation					= mainGubbe.mirrored.x * 45 + 90;
			gameObject.energy 					= 20;
			return false;
		}		
		
		private bool fireHoming(int objectType, GameObject gameObject, GameObjectManager gameObjectManager) {
			// Homing shots start at 180, or at 0 when facing left, then steer toward the closest
			// running enemy. They have the longest cooldown, 60 frames.
			gameObject.movement.angle			= 180;
			gameObject.rotation					= 180;
			if (mainGubbe.mirrored.x == -1) {
				gameObject.movement.angle		= 0;
				gameObject.rotation				= 0;
			}

			gameObject.setAim(Aim.TARGET_TYPE_CLOSEST_OBJECT, Aim.TYPE_MOVEMENT_FACING, 5, gameObjectManager.getRunningObjects(GameObjectManager.ENEMY), -1);
			
			lastFiredSecondaryWeaponCounter		= 60;
			gameObject.movement.speed			= 4;
			gameObject.scale.x	 				= 1;
			gameObject.scale.y	 				= 1;
			gameObject.energy 					= 50;
			
			// telling that smoke should not be added
			gameObjectManager.addObject(objectType, gameObject, homingScript);			
			return true;
		}
		
		private bool fireGrenade(GameObject gameObject) {			
			lastFiredSecondaryWeaponCounter		= 20;
			gameObject.movement.speed			= 4;
			gameObject.energy					= 100;
			// Grenades bounce on impact and have a 20-frame cooldown.
			gameObject.gravityRunner.impactAction			= GravityRunner.IMPACT_ACTION_BOUNCE;
			return false;
		}
		
		public void makeMainEnterStage(Engine engine) {
			if (!active) return;
			
			mainSphereCounter					= 0;						
			dead								= 0;

			// creating a sphere to zoom in the main character
			mainGubbe							= engine.gameObjectManager.addObject(GameObjectManager.MAIN, mainCharacter, mainGubbeScript);
			mainGubbe.active					= false;						
			mainGubbe.dead						= true;						
			
			if (shieldPower > 0) {
				createMainSphere				= true;
			}
		}
		
		/// <summary>
		/// Costs one life. A sphere respawn is requested only while lives remain. At 0 lives,
		/// update's dead branch ends the game after DEAD_COUNTER frames.
		/// </summary>
		public void makeDead(SoundAdapter explosionSound) {
			dead								= DEAD_COUNTER;						
			explosionSound.play(Constants.SOUND_VOLUME, false);				
			mainGubbe.dead 						= true;						
			shieldPower							-= 1;
			if (shieldPower > 0) {
				createMainSphere				= true;						
				mainPodCollection.clear();
			}
		}
		
	    public bool checkIfHit(Oscar oscar, Engine engine, GameObject gameObject, SoundAdapter explosionSound, SoundAdapter pickupSound, SoundAdapter pickupStarSound, SoundAdapter captiveSound) {
	    	// if hit by bad guy, return;
			if (gameObject.objectType == GameObjectManager.ENEMY_BULLET) {
				if (dead > 0) {
					return true;
				}				
				makeDead(explosionSound);										
				return false;
			} else if (gameObject.objectType == GameObjectManager.ENEMY) {
				if (undeadFlashingCounter > 0 || dead > 0) {
					return true;
				}				
				makeDead(explosionSound);										
				return false;
			
			} else if (Constants.PICKUPS.Equals(gameObject.propertiesName)) {
				pickupSound.play(Constants.SOUND_VOLUME, false);										
				score							+= gameObject.score;
				gameObject.active 				= false;						
				
				// The pickup kind comes from its animation index: 0 power, 1 grenade, 3 laser, 4
				// homing, 5 rocket, 2 jump, 8 dash, 6 pod, 7 shield, 9 smart bomb, 10 bonus.
				// Getting something already held or maxed gives 1000 points instead.
				if (gameObject.animationRunnerVariables.animation == 0) { // fire power
					if (firePower < 3) {
						firePower ++;
						oscar.eventTextHandler.activate(engine, Oscar.EVENT_POWERUP, getPlayerX(oscar), getPlayerY(oscar));
					} else {
						score 			+=1000;
						oscar.eventTextHandler.activate(engine, Oscar.EVENT_SCORE_1000, getPlayerX(oscar), getPlayerY(oscar));
					}						
				}
				if (gameObject.animationRunnerVariables.animation == 1) { // GRENADE
					if (currentSecondaryWeapon == GRENADE) {
						score 			+=1000;
						oscar.eventTextHandler.activate(engine, Oscar.EVENT_SCORE_1000, getPlayerX(oscar), getPlayerY(oscar));
					} else {
						oscar.eventTextHandler.activate(engine, Oscar.EVENT_GRENADE, getPlayerX(oscar), getPlayerY(oscar));
					}						
					currentSecondaryWeapon		= GRENADE;
				}
				if (gameObject.animationRunnerVariables.animation == 3) { // LASER
					if (currentSecondaryWeapon == LASER) {
						score 			+=1000;
						oscar.eventTextHandler.activate(engine, Oscar.EVENT_SCORE_1000, getPlayerX(oscar), getPlayerY(oscar));
					} else {
						oscar.eventTextHandler.activate(engine, Oscar.EVENT_LASER, getPlayerX(oscar), getPlayerY(oscar));
					}						
					currentSecondaryWeapon		= LASER;
				}
				if (gameObject.animationRunnerVariables.animation == 4) { // HOMING
					if (currentSecondaryWeapon == HOMING) {
						score 			+=1000;
						oscar.eventTextHandler.activate(engine, Oscar.EVENT_SCORE_1000, getPlayerX(oscar), getPlayerY(oscar));
					} else {
						oscar.eventTextHandler.activate(engine, Oscar.EVENT_HOMING, getPlayerX(oscar), getPlayerY(oscar));
					}						
					currentSecondaryWeapon		= HOMING;
				}
				if (gameObject.animationRunnerVariables.animation == 5) {	// ROCKETS
					if (currentSecondaryWeapon == ROCKET) {
						score 			+=1000;
						oscar.eventTextHandler.activate(engine, Oscar.EVENT_SCORE_1000, getPlayerX(oscar), getPlayerY(oscar));
					} else {
						oscar.eventTextHandler.activate(engine, Oscar.EVENT_ROCKET, getPlayerX(oscar), getPlayerY(oscar));
					}						
					currentSecondaryWeapon		= ROCKET;
				}
				if (gameObject.animationRunnerVariables.animation == 2) { 	// JUMP
					if (abilityType == ABILITY_JUMP) {
						score 					+=1000;
						oscar.eventTextHandler.activate(engine, Oscar.EVENT_SCORE_1000, getPlayerX(oscar), getPlayerY(oscar));
					} else {
						oscar.eventTextHandler.activate(engine, Oscar.EVENT_JUMP, getPlayerX(oscar), getPlayerY(oscar));
					}						
					abilityType					= ABILITY_JUMP;
				}
				if (gameObject.animationRunnerVariables.animation == 8) { 	// DASH
					if (abilityType == ABILITY_DASH) {
						score 					+=1000;
						oscar.eventTextHandler.activate(engine, Oscar.EVENT_SCORE_1000, getPlayerX(oscar), getPlayerY(oscar));
					} else {
						oscar.eventTextHandler.activate(engine, Oscar.EVENT_DASH, getPlayerX(oscar), getPlayerY(oscar));
					}						
					abilityType					= ABILITY_DASH;
				}
				if (gameObject.animationRunnerVariables.animation == 6) {	// ADDITIONAL POD
					// With one pod already active, the player gets 1000 points instead of another
					// pod.
					if (mainPodCollection.numberOfActivePods() == 1) {
						score 					+=1000;
						oscar.eventTextHandler.activate(engine, Oscar.EVENT_SCORE_1000, getPlayerX(oscar), getPlayerY(oscar));
					} else {
						mainPodCollection.addMainPod(engine, mainGubbe);
						oscar.eventTextHandler.activate(engine, Oscar.EVENT_ORB, getPlayerX(oscar), getPlayerY(oscar));
					}									
				}							

				if (gameObject.animationRunnerVariables.animation == 7) {
					shieldPower						+= 1;
					// Shield is capped at 3. For example, 3 plus 1 gives 4, which is reset to 3
					// with 1000 points.
					if (shieldPower > 3) {
						shieldPower					= 3;
						score 						+=1000;
						oscar.eventTextHandler.activate(engine, Oscar.EVENT_SCORE_1000, getPlayerX(oscar), getPlayerY(oscar));
					} else {
						oscar.eventTextHandler.activate(engine, Oscar.EVENT_ENERGY, getPlayerX(oscar), getPlayerY(oscar));
					}										
				}	
				
				if (gameObject.animationRunnerVariables.animation == 9) { // smart bomb
					// The smart bomb graphic is placed in screen coordinates, not map coordinates.
					smartBomb.position.x	= 176;
					smartBomb.position.y	= 96;
					smartBomb.relative.value = RelativeType.SCREEN;
					engine.gameObjectManager.addObject(GameObjectManager.NON_INTERACTIVE, smartBomb, mainGubbeScript);
					engine.gameObjectManager.smartBomb(400, GameObjectManager.ENEMY, mainGubbe);
					engine.gameObjectManager.smartBomb(400, GameObjectManager.ENEMY_BULLET, null);					
					oscar.eventTextHandler.activate(engine, Oscar.EVENT_SMART_BOMB, getPlayerX(oscar), getPlayerY(oscar));									
				}																			

				if (gameObject.animationRunnerVariables.animation == 10) {
					score 					+=5000;
				}
								
				return true;
			} else if (Constants.STAR_PICKUP.Equals(gameObject.propertiesName)) {				
				pickupStarSound.play(Constants.SOUND_VOLUME, false);										
				score								+= gameObject.score;
				gameObject.active 					= false;						
				oscar.starCollected();
				oscar.eventTextHandler.activate(engine, Oscar.EVENT_STAR, getPlayerX(oscar), getPlayerY(oscar));				
				return true;
			} else if (Constants.STAR_PICKUP_GOLD.Equals(gameObject.propertiesName)) {
				pickupStarSound.play(Constants.SOUND_VOLUME, false);										
				score								+= gameObject.score;
				gameObject.active 					= false;						
				oscar.goldStarCollected();
				oscar.eventTextHandler.activate(engine, Oscar.EVENT_STAR, getPlayerX(oscar), getPlayerY(oscar));								
				return true;
			} else if (Constants.HOSTAGE.Equals(gameObject.propertiesName)) {
				captiveSound.play(Constants.SOUND_VOLUME, false);
				// Any extraInteger other than the bad-ending value indexes hostageDialogs.
				if (gameObject.extraInteger == Oscar.BAD_ENDING) {
					engine.windowCollection.showWindow(Oscar.WINDOW_BAD_ENDING, false);
				} else {
					engine.windowCollection.showWindow(hostageDialogs[gameObject.extraInteger], false);
				}
				return false;				
			}			
			return false;
		}
		
		private float getPlayerY(Oscar oscar) {
			// Screen position 32 px above the character, used to place event texts.
			return mainGubbe.position.y - oscar.backgroundPosition.y - 32;
		}

		private float getPlayerX(Oscar oscar) {
			return mainGubbe.position.x - oscar.backgroundPosition.x;
		}
				
		public bool isDead() {
			return gameOver || !active;
		}
		
		/// <summary>
		/// Active slots show score and bars, blinking with GAME OVER after the game ends, plus
		/// ability and weapon names at y 170. Inactive slots alternate the start prompt with the
		/// player label, and player 2 is shifted 8 px left.
		/// </summary>
		public void drawHud(Engine engine, CharacterIntArray characterIntArray, int x, int y, int blinkCounter) {
			if (active) {
				characterIntArray.reset();
				if (isDead() && blinkCounter % Oscar.GAME_OVER_BLINK_COUNTER < Oscar.GAME_OVER_BLINK_HALF) {
					characterIntArray.add(Constants.GAME_OVER);
				} else {
					characterIntArray.add(playerNumber + 1);
					characterIntArray.add(Constants.P_SCORE);
					characterIntArray.add(score);
				}
				engine.getFontCollection().getFont(Constants.FONT).drawText(x, y, characterIntArray, 1);
				y += 12;
				drawBar(engine, x, y, Constants.SHIELD_CHAR, shieldPower);
				y += 10;
				drawBar(engine, x, y, Constants.FIRE_CHAR, firePower);
				y = 170;
				engine.getFontCollection().getFont(Constants.FONT_SPECIAL).drawCharacter(x, y, 81, Constants.MODE_NORMAL);
				engine.getFontCollection().getFont(Constants.FONT_SPECIAL).drawCharacter(x + 8, y, 82, Constants.MODE_NORMAL);
				engine.getFontCollection().getFont(Constants.FONT).drawText(x + 16, y, getAbilityText(), 1);
				y += 10;
				engine.getFontCollection().getFont(Constants.FONT_SPECIAL).drawCharacter(x, y, 83, Constants.MODE_NORMAL);
				engine.getFontCollection().getFont(Constants.FONT_SPECIAL).drawCharacter(x + 8, y, 84, Constants.MODE_NORMAL);
				engine.getFontCollection().getFont(Constants.FONT).drawText(x + 16, y, getSecondaryWeaponText(), 1);
			} else {
				if (blinkCounter % Oscar.PRESS_START_BLINK_COUNTER < Oscar.PRESS_START_BLINK_HALF) {
					if (playerNumber == 0) {
						engine.getFontCollection().getFont(Constants.FONT).drawText(x, y, Constants.PRESS_START, 1);
					} else {
						engine.getFontCollection().getFont(Constants.FONT).drawText(x - 8, y, Constants.PRESS_START, 1);
					}
				} else {
					if (playerNumber == 0) {
						engine.getFontCollection().getFont(Constants.FONT).drawText(x, y, Constants.PLAYER_1, 1);
					} else {
						engine.getFontCollection().getFont(Constants.FONT).drawText(x - 8, y, Constants.PLAYER_2, 1);
					}
				}
			}			
		}
		
		private string getSecondaryWeaponText() {
			// Adding 1 maps NONE (-1) to index 0.
			return secondaryWeaponText[currentSecondaryWeapon + 1];
		}
		
		private string getAbilityText() {
			return abilityText[abilityType];
		}
		
		/// <summary>
		/// Draws two header glyphs, b and b+1, then a three-point bar whose glyphs start at b+2.
		/// </summary>
		public void drawBar(Engine engine, int x, int y, int b, int pow) {
				engine.getFontCollection().getFont(Constants.FONT_SPECIAL).drawCharacter(x, y, b, Constants.MODE_NORMAL);
				x						+= 8;
				engine.getFontCollection().getFont(Constants.FONT_SPECIAL).drawCharacter(x, y, b + 1, Constants.MODE_NORMAL);
				x						+= 2;						
			
			drawBar(engine, x, y, b + 2, pow, 3);
		}
		
		/// <summary>
		/// Draws three points without caps, using glyphs b and b+1 when filled and b+2 and b+3 when
		/// empty.
		/// </summary>
		public void drawStars(Engine engine, int x, int y, int b, int pow) {
			for (int i = 1; i < 4; i++) {
				drawBarPoint(engine, x, y, b, pow, i);
				x					+= 16;
			} 			
		}

		/// <summary>
		/// Draws an end cap b, max points 16 px apart, and an end cap b+5. For example, b=10,
		/// pow=2, max=3 gives 10, two full points (11/12), one empty point (13/14), and then 15.
		/// </summary>
		public void drawBar(Engine engine, int x, int y, int b, int pow, int max) {
				engine.getFontCollection().getFont(Constants.FONT_SPECIAL).drawCharacter(x, y, b, Constants.MODE_NORMAL);
				x						+= 8;
			
			for (int i = 1; i < max + 1; i++) {
				drawBarPoint(engine, x, y, b + 1, pow, i);
				x					+= 16;
			} 

				engine.getFontCollection().getFont(Constants.FONT_SPECIAL).drawCharacter(x, y, b + 5, Constants.MODE_NORMAL);
		}
		
		private void drawBarPoint(Engine engine, int x, int y, int b, int pow, int place) {
			// A point is filled when pow reaches its 1-based place.
			if (pow >= place) {
				engine.getFontCollection().getFont(Constants.FONT_SPECIAL).drawCharacter(x, y, b, Constants.MODE_NORMAL);
				engine.getFontCollection().getFont(Constants.FONT_SPECIAL).drawCharacter(x + 8, y, b + 1, Constants.MODE_NORMAL);
			} else {
				engine.getFontCollection().getFont(Constants.FONT_SPECIAL).drawCharacter(x, y, b + 2, Constants.MODE_NORMAL);
				engine.getFontCollection().getFont(Constants.FONT_SPECIAL).drawCharacter(x + 8, y, b + 3, Constants.MODE_NORMAL);
			}	
	}

		public bool isPlayer(GameObject gameObject) {
			// Requires the same reference as mainGubbe and properties named like mainProp.
			if (gameObject != null && gameObject == mainGubbe && mainProp.name.Equals(gameObject.propertiesName)) {
				return true;
			}
			return false;
		}
		
	} //End class
} //End namespace
