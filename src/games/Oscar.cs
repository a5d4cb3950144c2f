/*
 * Runs one two-player shooter session for the engine. It moves from a press-start screen and title
 * menu through four stages, optional bonus stages and an ending. Window actions and game events
 * (deaths, pickups, boss spawns) only set flags and counters. frameUpdate reads those each frame
 * and starts a fade-to-black. When the fade finishes, transitionInDone uses the pending action to
 * load the next scene. Emitter hooks swap each player's grenade for the chosen secondary weapon
 * and credit kills to a player by the projectile that landed the last hit. engineInitialized must
 * run before the frame and event callbacks, since it creates both players; createWindows must run
 * before backToMainMenu, which uses the focus group it builds.
 */
using System;
using com.alrania.engine.gameadapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.transitions;
using com.alrania.engine.util;
using com.alrania.engine.adapters;
using com.alrania.engine.windowsystem;
using com.alrania.engine.script;

namespace com.alrania.engine.games
{
	public class Oscar : EngineCallback, WindowActionListener, TransitionListener
	{
		/// <summary>
		/// Frame counts for loading stageTransitionCounter, which frameUpdate counts down by one
		/// each frame until a NEW_STAGE fade starts.
		/// </summary>
		public const int
			STAGE_BONUS_TRANSITION_COUNTER_MAXC = 360,
			STAGE_TRANSITION_COUNTER_MAXC = 360;
		
		/// <summary>
		/// Current stage id, set only in prepareForStage; it chooses the star HUD, the water sway
		/// and the next stage in transitionInDone.
		/// </summary>
		public int
			stage;
		
		/// <summary>
		/// Values for action, which tells transitionInDone what to do once the fade completes;
		/// frameUpdate sets action just before each startTransition call.
		/// </summary>
		private const int 
			START_GAME	=	0,
			NEW_STAGE	=	1,
			BACK_TO_MENU = 2,
			BACK_TO_MENU_SHOW_HISCORE_LIST = 3;
		

		
		/// <summary>
		/// draw treats any stage at or above BONUS_STAGE_A as a bonus stage, so the bonus ids must
		/// stay the highest values.
		/// </summary>
		public const int 
			STAGE_ONE_A = 0, STAGE_ONE_B = 1, STAGE_ONE_C = 2, STAGE_ONE_D = 3, ENDING = 4,
			BONUS_STAGE_A = 5, BONUS_STAGE_B = 6, BONUS_STAGE_C = 7;

		
		private int 
			action;

		/// <summary>
		/// Holds five entries; the constructor fills it with defaults, and engineInitialized
		/// replaces them with saved scores when loading succeeds.
		/// </summary>
		private HiscoreList
			hiscoreList = new HiscoreList(5);
		
		private HiscoreListWindow
			hiscoreListWindow;
		
		private Player
			player1, player2;
				
		/// <summary>
		/// Scroll offset handed to both players each update and used to turn world positions into
		/// screen positions for event texts.
		/// </summary>
		public V2
			backgroundPosition = new V2();
		
		/// <summary>
		/// screenWidth is tiles across times tile width; both are reloaded with every scene and
		/// bound the scrolling checks.
		/// </summary>
		public int
			screenWidth, mapWidth;
		
		/// <summary>
		/// True from prepareForStage until backToMainMenu; while false, frameUpdate only scrolls
		/// the attract background and draw returns at once.
		/// </summary>
		public bool
			gameIsOn;
		
		/// <summary>
		/// blinkCounter rises once per drawn frame for HUD blinking; stagePrepareCounter counts the
		/// 180 frames after a stage starts.
		/// </summary>
		private int
			blinkCounter, stagePrepareCounter;
		
		/// <summary>
		/// Scratch buffer passed to each player's drawHud.
		/// </summary>
		private CharacterIntArray
			characterIntArray = new CharacterIntArray(20);
		
		private string 
			pressStartText;

		/// <summary>
		/// When false, the press-start wait ends on the very first frameUpdate.
		/// </summary>
		private bool
			usePressStartScreen;

		private string
			saveFileName = "hr_hiscores";
		
		public EventTextHandler
			eventTextHandler;

		/// <summary>
		/// Ids 0 to 13 index the texts registered in the constructor; the handler is created with
		/// room for 14 of them.
		/// </summary>
		public const int 
			EVENT_POWERUP=0, EVENT_SCORE_1000=1, EVENT_DASH=2, EVENT_JUMP=3, EVENT_GRENADE=4, 
			EVENT_ORB=5, EVENT_STAR=6, EVENT_ENERGY=7, EVENT_ROCKET=8, EVENT_LASER=9, 
			EVENT_HOMING=10, EVENT_SMART_BOMB=11, 
			EVENT_SCORE_10000=12, EVENT_SCORE_30000 = 13;

		/// <summary>
		/// A hostage with this extraInteger shows the bad ending instead of a dialog.
		/// </summary>
		public const int BAD_ENDING = 8;
		public const string WINDOW_BAD_ENDING = "bad_ending";

		/// <summary>
		/// Blink periods in drawn frames; the text shows for the first half of each.
		/// </summary>
		public const int
			GAME_OVER_BLINK_COUNTER = 60, GAME_OVER_BLINK_HALF = 30,
			PRESS_START_BLINK_COUNTER = 60, PRESS_START_BLINK_HALF = 30;
			
		/// <summary>
		/// Set by the "start_game" action and consumed by the next frameUpdate, which begins the
		/// START_GAME fade.
		/// </summary>
		private bool 
			timeToStartGame;

		/// <summary>
		/// Game-over countdown in frames: 120 once both players are dead, and zero while not
		/// counting.
		/// </summary>
		public int gameOver;

		private WindowsFocusGroupCollection
			windowsFocusGroupCollection;

		private SoundAdapter 
			mainFireSound, pickupSound, explosionSound, pickupStarSound, captiveSound;

		public string 
			musicTitle = "music/hr_titel.mp3", 
		    musicBoss = "music/hr_boss.mp3", 
			musicStage2 = "music/hr_stage.mp3", 
			musicStage3 = "music/hr_stage_ar.mp3", 
			musicStage4 = "music/hr_stage_sw.mp3", 
			musicStage1 = "music/hr_stage_lu.mp3", 
			musicEnding = "music/harbour.mp3";
		
		public string 
			musicGain = "music/gain.mp3";

		/// <summary>
		/// currentStageClear points to one of these two handlers; its action runs when
		/// stageClearCounter reaches zero.
		/// </summary>
		private BonusStageClear
			bonusStageClear = new BonusStageClear();

		private NormalStageClear
			normalStageClear = new NormalStageClear();
		
		/// <summary>
		/// Reset to 0 by prepareForStage; three stars collected in stages A to C send the next
		/// transition to a bonus stage.
		/// </summary>
		public int
			numberOfStars;
		
		private int
			stageClearCounter = 0;
		
		/// <summary>
		/// Flags raised by actionFired and consumed once, by frameUpdate or by shouldQuit.
		/// </summary>
		private bool 
			backToMainMenuActive, 
			backToMainMenuAndShowHiscoreActive,
		startPressed,
		quitGame;
		
		/// <summary>
		/// While positive, frameUpdate returns before event-text handling; when it reaches zero a
		/// NEW_STAGE fade begins.
		/// </summary>
		public int stageTransitionCounter;
		
		private FadeBlackTransition
			fadeToBlack;
		
		private Image2D
			pressStartBkg;
		
		/// <summary>
		/// One weapon template per player per secondary weapon, set up in engineInitialized and
		/// repositioned by emitterWillCreate on each grenade emit.
		/// </summary>
		private GameObject 
			laser, laser2, 
		    rocket, rocket2, 
			homing, homing2;
		
		/// <summary>
		/// Cooldown in frames: playMainFireSound sets it to 5 and frameUpdate lowers it by one.
		/// Both players share it, so the fire sound starts at most once every five frames.
		/// </summary>
		private int
			playMainFireSoundThisFrame;
		
			/// <summary>
			/// Set when a boss appears; player 1's update then scrolls the view one pixel per frame
			/// toward the map's end.
			/// </summary>
			private bool
				autoScrollToEnd;
		
		/// <summary>
		/// Object whose energy the boss bar shows, and its energy when captured; null hides the
		/// bar.
		/// </summary>
		private GameObject
			bossMeter;
		
		private int
			bossMeterEnergyMax;
		
		public bool
			skipRightEdgeCheck;
		
		/// <summary>
		/// Tri-state for failedToBuyGame: UNHANDLED means no purchase result is waiting.
		/// </summary>
		private const int
			UNHANDLED = 0, NO=1, YES=2;
		
		/// <summary>
		/// goodEndingCounter counts frames of contact with the raft; the good-ending window opens
		/// when it equals 200.
		/// </summary>
		private int
			goodEndingCounter = 0, failedToBuyGame=0;
		
		/// <summary>
		/// clearWindow is set by a purchase attempt; showBuy is set by exiting a trial game and
		/// makes the menu show a buy window.
		/// </summary>
		private bool
			clearWindow, 
					showBuy;
		
		private StageClearListener
			currentStageClear;
		
		private Image2D 
			emptyStar, star, goldStar;
		
		/// <summary>
		/// waterLayerX is the sway phase, advanced per layer draw; waterSwayX is the pixel offset
		/// derived from it.
		/// </summary>
		private float
			waterLayerX, waterSwayX;
		
		/// <summary>
		/// Six gold stars at the ending select the good ending scene.
		/// </summary>
		public int
			numberOfGoldStars;
		
		/// <summary>
		/// Registers the fourteen event texts and fills the hiscore list with defaults, so a list
		/// exists before engineInitialized tries to load the saved one.
		/// </summary>
		public Oscar (string pressStartText, bool usePressStartScreen)
		{
			this.pressStartText = pressStartText;
			this.usePressStartScreen = usePressStartScreen;
			
			this.eventTextHandler = new EventTextHandler (14, 10);
			eventTextHandler.addText (EVENT_POWERUP, "power!");
			eventTextHandler.addText (EVENT_SCORE_1000, "1000");
			eventTextHandler.addText (EVENT_DASH, "dash!");
			eventTextHandler.addText (EVENT_JUMP, "jump!");
			eventTextHandler.addText (EVENT_GRENADE, "grenades!");
			eventTextHandler.addText (EVENT_ORB, "orb!");
			eventTextHandler.addText (EVENT_STAR, "star!");
			eventTextHandler.addText (EVENT_ENERGY, "refill!");
			eventTextHandler.addText (EVENT_ROCKET, "rockets!");
			eventTextHandler.addText (EVENT_LASER, "laser!");
			eventTextHandler.addText (EVENT_HOMING, "homing!");
			eventTextHandler.addText (EVENT_SMART_BOMB, "orbital!");
			eventTextHandler.addText (EVENT_SCORE_10000, "10000");
			eventTextHandler.addText (EVENT_SCORE_30000, "30000");
			
			currentStageClear = normalStageClear;
			
			setDefaultHiscoreList();
		}
		
		/// <summary>
		/// Five entries fill the list's capacity of five; the top two are tagged as player one and
		/// player two.
		/// </summary>
		private void setDefaultHiscoreList()
		{
			hiscoreList.add(200000, "vortex", HiscoreList.PLAYER_1);
			hiscoreList.add(100000, "nova", HiscoreList.PLAYER_2);
			hiscoreList.add(50000, "comet", HiscoreList.NONE);
			hiscoreList.add(20000, "blaze", HiscoreList.NONE);
			hiscoreList.add(1000, "drift", HiscoreList.NONE);
		}
		
		/// <summary>
		/// Called per player index. An inactive player joins by pressing START: the character
		/// spawns at the current scroll position with a death-style invulnerability flash, and the
		/// START unrepeat entry is reset before the pause check below reads START again. An active
		/// player is updated normally.
		/// </summary>
		public void mainCharacterUpdate (int playerIndex, WindowInputHelper inputAdapter, Engine engine)
		{
			if (playerIndex == 0)
			{
				if (!player1.active && inputAdapter.isPressedUnrepeated(WindowInputHelper.START))
				{
				    player1.active = true;
					player1.createAndAddMainCharacter (engine, backgroundPosition);
					player1.undeadFlashingCounter = Player.DEAD_FLASH_COUNTER;
					inputAdapter.buttonUnrepeat[WindowInputHelper.START] = false;
				}
				else player1.update (inputAdapter, engine, backgroundPosition, this);
			}
			else if (playerIndex == 1)
			{
				if (!player2.active && inputAdapter.isPressedUnrepeated(WindowInputHelper.START))
				{
				    player2.active = true;
					player2.createAndAddMainCharacter (engine, backgroundPosition);
					player2.undeadFlashingCounter = Player.DEAD_FLASH_COUNTER;
					inputAdapter.buttonUnrepeat[WindowInputHelper.START] = false;
				}
				else player2.update (inputAdapter, engine, backgroundPosition, this);
			}

			// START during play opens the pause menu.
			if (inputAdapter.isPressedUnrepeated(WindowInputHelper.START))
			{
			    engine.windowCollection.showWindow ("pause_menu", true);
			}
			
			// Only index 0 advances the auto-scroll, so a call for each player does not scroll
			// twice per frame.
			if (playerIndex == 0 && autoScrollToEnd)
			{
				backgroundPosition.x ++;
				
				// Stops 8 pixels short of the last full screen; for example, with a 2000-wide map
				// and a 352-wide screen, scrolling stops once x reaches 1640.
				if (backgroundPosition.x >= mapWidth - screenWidth - 8)
				{
					autoScrollToEnd = false;
					
					// In the trial, reaching the end of the boss scroll records scores and shows
					// the trial window.
					if (StaticHolder.Resources.isTrialGame())
					{
						addScoresToHiscore (engine);
						engine.windowCollection.showWindow ("trial_game", true);
					}	
				}
			}
		}
		
		public V2 getBackgroundPosition()
		{
			return backgroundPosition;
		}

		/// <summary>
		/// Builds the six weapon templates and both players, shows the intro scene, then caches
		/// sounds, star images, music, the smart-bomb animation and the font. The title music
		/// starts looping before the saved hiscores are loaded.
		/// </summary>
		public void engineInitialized (Engine engine, AdapterCollection adapterCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection)
		{
			laser = new GameObject();
			laser.setProperties (gameObjectPropertiesCollection.add ("plasma.g2d"));
			
			laser2 = new GameObject();
			laser2.setProperties (gameObjectPropertiesCollection.add ("plasma_2.g2d"));
			
			rocket = new GameObject();
			rocket.setProperties (gameObjectPropertiesCollection.add ("main_rocket.g2d"));
			
			rocket2 = new GameObject();
			rocket2.setProperties (gameObjectPropertiesCollection.add ("main_rocket_2.g2d"));
			
			homing = new GameObject();
			homing.setProperties (gameObjectPropertiesCollection.add ("main_homing.g2d"));
			
			homing2 = new GameObject();
			homing2.setProperties (gameObjectPropertiesCollection.add ("main_homing_2.g2d"));
			
			// player1
			this.player1 = new Player (
				gameObjectPropertiesCollection.add ("main_char.g2d"), 
				"main_pod.g2d", 
				90, 
				160,
				gameObjectPropertiesCollection,
				0,
				engine.getScriptCollection());
			
			this.player2 = new Player (
				gameObjectPropertiesCollection.add ("main_char_2.g2d"), 
				"main_2_pod.g2d", 
				64, 
				160,
				gameObjectPropertiesCollection,
				1,
				engine.getScriptCollection());
			
			//background and screen
			int sceneIndex = engine.loadAndShowScene ("intro.s2d", true);
			// screenWidth is in pixels: tiles across the screen times one tile's width.
			mapWidth = engine.background.getMap(sceneIndex).getWidth();
			screenWidth = engine.background.screenWidthInTiles * engine.background.getMap(0).getTileWidth();
			
			// make a transition black image
			fadeToBlack = new FadeBlackTransition (adapterCollection.getImage2DFactory().create("images/white32x32.png"), 352, 192);
			
			// images and sounds
			mainFireSound = engine.soundEffectCollection.get ("sounds/shoot1.wav");
			pickupStarSound = engine.soundEffectCollection.get ("sounds/pjong1.wav");
			pickupSound = engine.soundEffectCollection.get ("sounds/bejong.wav");
			explosionSound = engine.soundEffectCollection.get ("sounds/explosion1.wav");
			captiveSound = engine.soundEffectCollection.get ("sounds/pjong2.wav");
			pressStartBkg = engine.imageCollection.getImage ("press_start_background.png");
			
			emptyStar = engine.imageCollection.getImage("star_empty.png");
			star = engine.imageCollection.getImage("star_a0.png");
			goldStar = engine.imageCollection.getImage("star_gold_a0.png");
			
			// music
			engine.musicCollection.get (musicTitle);
			// These get calls preload every track so later play calls do not load on demand.
			engine.musicCollection.get (musicStage1);
			engine.musicCollection.get (musicStage2);
			engine.musicCollection.get (musicStage3);
			engine.musicCollection.get (musicStage4);
			engine.musicCollection.get (musicBoss);
			engine.musicCollection.get (musicEnding);
			engine.musicCollection.get (musicGain);
			engine.musicCollection.play (musicTitle, true);
			
			// prepare smart bomb
			engine.animatedObjects.add ("smart_bomb.p2d");
			
			// prepare font
			engine.getFontCollection().getFont("font1616.png");
			
			// default hiscore list
			this.hiscoreList.clear ();
			
			// If loading fails, the list is emptied of what a short file filled and takes the
			// defaults again.
			if (!StaticHolder.Resources.loadHiscores(hiscoreList.getList(), saveFileName))
			{
				// A failed load may have partly filled the list, so it is cleared before the
				// defaults go back in.
				this.hiscoreList.clear ();
				setDefaultHiscoreList ();
			}
		}
		
		/// <summary>
		/// The order of checks matters, because each pending fade, the game-over countdown and a
		/// stage transition returns early and skips the rest of the frame. The method returns false
		/// only while waiting on the press-start screen.
		/// </summary>
		public bool frameUpdate (Engine engine, WindowInputHelper[] inputAdapters)
		{
			if (playMainFireSoundThisFrame > 0) playMainFireSoundThisFrame--;
			
			if (!startPressed) 
			{
				// With the press-start screen disabled, this opens the title on the first frame;
				// otherwise it waits for START on either pad.
				if (!usePressStartScreen 
				    || inputAdapters[0].isPressedUnrepeated(WindowInputHelper.START)
				    || inputAdapters[1].isPressedUnrepeated(WindowInputHelper.START))
				{
			        engine.windowCollection.showWindow ("title_screen", true);
				    startPressed = true;
				}

				return false;
			}

			// BACK opens the controller window only when no other window is shown.
			if ((inputAdapters[0].isPressedUnrepeated(WindowInputHelper.BACK)
			     || inputAdapters[1].isPressedUnrepeated(WindowInputHelper.BACK)))
			{
				if (!engine.windowCollection.isWindowShown()) 
				{
					engine.windowCollection.showWindow ("controller", true);
				}
			}
				
			// A failed purchase shows an error window. A successful one made while no game is
			// running sets quitGame. Either way the result is handled once and reset.
			if (failedToBuyGame != UNHANDLED) 
			{
				if (failedToBuyGame == YES)
				{
				    engine.windowCollection.showWindow ("failed_to_buy", true);
				}
				else if (!gameIsOn)
				{
					quitGame = true;
				}
				failedToBuyGame = UNHANDLED;
			}
			
			// The stage itself is set up in transitionInDone after the 60-frame fade, not here.
			if (timeToStartGame)
			{
				timeToStartGame = false;
				action = START_GAME;
                engine.transitionManager.startTransition (fadeToBlack, 60, this);
				return true;
			}
			
			if (stagePrepareCounter > 0)
			{
				stagePrepareCounter --;
				
				if (stagePrepareCounter == 0) 
				{
					engine.windowCollection.showWindow ("", false);
				}
			}
			
			// check game state
			if (!gameIsOn) 
			{
				// The attract screen scrolls 2 pixels per frame and wraps to 0 within 32 pixels of
				// the end; with a 2000-wide map and a 352-wide screen, it wraps once x reaches
				// 1616.
				if (backgroundPosition.x < mapWidth - screenWidth - 32)
					backgroundPosition.x+=2;
				else backgroundPosition.x = 0;
				
				if (showBuy)
				{
					engine.windowCollection.showWindow ("trial_game_2", true);
					showBuy = false;
				}
				
				return true;
			}
			
			// check stage ending
			if (stageClearCounter > 0)
			{
				stageClearCounter --;
				
				if (stageClearCounter == 0)
				{
					// Runs the normal clear 180 frames after a boss dies, or the bonus clear 60
					// frames after a gold star.
					currentStageClear.action(this, engine);
				}
			}
				
			if (backToMainMenuActive)
			{
				action = BACK_TO_MENU;
                engine.transitionManager.startTransition (fadeToBlack, 60, this);
				backToMainMenuActive = false;
				return true;
			}
			
			if (backToMainMenuAndShowHiscoreActive)
			{
				action = BACK_TO_MENU_SHOW_HISCORE_LIST;
                engine.transitionManager.startTransition (fadeToBlack, 60, this);
				backToMainMenuAndShowHiscoreActive = false;
				return true;
			}
			
			// After a purchase attempt during play, the window is reset unless the game is still a
			// trial.
			if (clearWindow)
			{
				if (!StaticHolder.Resources.isTrialGame())
				{
				     engine.windowCollection.showWindow ("", true);
				}
				clearWindow = false;
			}
			
			// While counting, each frame returns here, so stage transitions and event texts pause
			// until the menu fade starts at zero.
			if (gameOver > 0)
			{
				gameOver --;
			
				if (gameOver == 0)
				{
					action = BACK_TO_MENU_SHOW_HISCORE_LIST;
                	engine.transitionManager.startTransition (fadeToBlack, 60, this);
				}
				
				return true;
			}
			
			// Starts the 120-frame countdown once both players are dead and none is already
			// running.
			if (gameOver == 0 && player1.isDead() && player2.isDead())
			{
				engine.windowCollection.showWindow ("game_over", true);
				gameOver = 120;
			}

			if (stageTransitionCounter > 0)
			{
				stageTransitionCounter --;
				
				if (stageTransitionCounter == 0) 
				{
					action = NEW_STAGE;
					engine.transitionManager.startTransition (fadeToBlack, 60, this);
				}
				
				return true;
			}

			// Floating event texts advance only while no window covers the game.
			if (!engine.windowCollection.isWindowShown())
			{
				eventTextHandler.handle (engine);
			}
			
			return true;
		}

		/// <summary>
		/// Reloads the intro scene, shows the hiscore list or the title, removes all objects,
		/// deactivates both players, resets the scroll and restarts the title music.
		/// </summary>
		private void backToMainMenu (Engine engine, bool showHiscoreList)
		{
		    int sceneIndex = engine.loadAndShowScene ("intro.s2d", true);
			mapWidth = engine.background.getMap(sceneIndex).getWidth();
			screenWidth = engine.background.screenWidthInTiles * engine.background.getMap(0).getTileWidth();
			
			windowsFocusGroupCollection.focusFirst();

			if (showHiscoreList)
			{
			    engine.windowCollection.showWindow ("hiscore_list", true);
			}
			else
			{
			    engine.windowCollection.showWindow ("title_screen", true);
			}
			
			engine.gameObjectManager.clearAll();
			gameIsOn = false;
			
			player1.active = false;
			player2.active = false;
			
			backgroundPosition.x = 0;
			backgroundPosition.y = 0;
			engine.musicCollection.play (musicTitle, true);
		}

		/// <summary>
		/// Swaps a player's grenade for the template of that player's selected laser, rocket or
		/// homing weapon, placed at the grenade's position and direction. It returns null for any
		/// other object or any other weapon choice.
		/// </summary>
		public GameObject emitterWillCreate(Engine engine, GameObject gameObject, GameObject createdBy)
		{
			if ("grenade_1.g2d".Equals (gameObject.propertiesName))
			{
				if (player1.currentSecondaryWeapon == Player.LASER)
				{
					laser.setPositionAndDirection (gameObject);
					return laser;
				}
				else if (player1.currentSecondaryWeapon == Player.ROCKET)
				{
					rocket.setPositionAndDirection (gameObject);
					return rocket;
				}
				else if (player1.currentSecondaryWeapon == Player.HOMING)
				{
					homing.setPositionAndDirection (gameObject);
					return homing;
				}
			}
			
			if ("grenade_2.g2d".Equals (gameObject.propertiesName))
			{
				if (player2.currentSecondaryWeapon == Player.LASER)
				{
					laser2.setPositionAndDirection (gameObject);
					return laser2;
				}
				else if (player2.currentSecondaryWeapon == Player.ROCKET)
				{
					rocket2.setPositionAndDirection (gameObject);
					return rocket2;
				}
				else if (player2.currentSecondaryWeapon == Player.HOMING)
				{
					homing2.setPositionAndDirection (gameObject);
					return homing2;
				}
			}
			
			return null;
		}

		/// <summary>
		/// Pickups get a script chosen by the emitter's extraInteger (0 to 6); any other value
		/// keeps the script passed in. The pickup is added here, and the method returns true.
		/// Secondary-weapon shots return the owning player's result. Main fire notifies the player,
		/// plays the throttled sound and returns false.
		/// </summary>
		public bool emitterCreated(int objectType, GameObject gameObject, Script script, GameObjectManager gameObjectManager, Engine engine, GameObject createdBy)
		{
			if ("pickups.g2d".Equals (gameObject.propertiesName))
			{
				if (createdBy.extraInteger == 0)
				{
					script = engine.getScriptCollection().get ("pickups_p.txt");
				}
				else if (createdBy.extraInteger == 1)
				{
					script = engine.getScriptCollection().get ("pickups_secondary.txt");
				}
				else if (createdBy.extraInteger == 2)
				{
					script = engine.getScriptCollection().get ("pickups_abilities.txt");
				}
				else if (createdBy.extraInteger == 3)
				{
					script = engine.getScriptCollection().get ("pickups_o.txt");
				}
				else if (createdBy.extraInteger == 4)
				{
					script = engine.getScriptCollection().get ("pickups_energy.txt");
				}
				else if (createdBy.extraInteger == 5)
				{
					script = engine.getScriptCollection().get ("pickups_pow.txt");
				}
				else if (createdBy.extraInteger == 6)
				{
					script = engine.getScriptCollection().get ("pickups_b.txt");
				}
				
				gameObjectManager.addObject (objectType, gameObject, script);
				return true;
			}
			else if ("main_fire_1.g2d".Equals (gameObject.propertiesName))
			{
				player1.fireCreated (gameObject);
				playMainFireSound();
			}
			else if ("grenade_1.g2d".Equals (gameObject.propertiesName)
				 || "plasma.g2d".Equals (gameObject.propertiesName)
				 || "main_rocket.g2d".Equals (gameObject.propertiesName)
				 || "main_homing.g2d".Equals (gameObject.propertiesName))
			{
				return player1.fireSecondaryWeaponCreated (objectType, gameObject, gameObjectManager);
			}
			
			if ("main_fire_2.g2d".Equals (gameObject.propertiesName))
			{
				player2.fireCreated (gameObject);
				playMainFireSound();
			}
			else if ("grenade_2.g2d".Equals (gameObject.propertiesName) 
				 || "plasma_2.g2d".Equals (gameObject.propertiesName)
				 || "main_rocket_2.g2d".Equals (gameObject.propertiesName)
				 || "main_homing_2.g2d".Equals (gameObject.propertiesName))
			{
				return player2.fireSecondaryWeaponCreated (objectType, gameObject, gameObjectManager);
			}
			
			return false;
		}
		
		/// <summary>
		/// Both players share one cooldown, so two players firing together do not stack the sound.
		/// </summary>
		private void playMainFireSound()
		{
			if (playMainFireSoundThisFrame == 0 )
			{
				mainFireSound.play (Constants.SOUND_VOLUME, false);
				playMainFireSoundThisFrame = 5;
			}
		}

		/// <summary>
		/// Any boss spawn switches to boss music and starts auto-scrolling. For boss1c, the bar
		/// follows its separate energy object instead of the boss itself.
		/// </summary>
		public void objectCreated (GameObject go, GameObject createdBy, Engine engine)
		{
			if ("submarine.g2d".Equals (go.propertiesName) 
			    || "rail_boss.g2d".Equals (go.propertiesName)
			    || "boss1b.g2d".Equals (go.propertiesName)
			    || "boss1c.g2d".Equals (go.propertiesName))
			{
				if (!"boss1c.g2d".Equals (go.propertiesName))
				{
					this.bossMeter = go;
					this.bossMeterEnergyMax = go.energy;
				}
				engine.musicCollection.play (musicBoss, true);
				autoScrollToEnd = true;
			}
			else if ("boss1c_energy.g2d".Equals (go.propertiesName))
			{
				this.bossMeter = go;
				this.bossMeterEnergyMax = go.energy;
			}
		}

		/// <summary>
		/// Bosses give the stage clear rather than score credit here. Other kills credit their
		/// score to the player whose projectile landed the last hit; an object with no last hit
		/// credits nobody.
		/// </summary>
		public void objectDead (GameObject go, Engine engine)
		{
			// A hero killed by no hit, by a fall or a deadly tile, loses a shield as a hit one does.
			if (player1.isPlayer (go) && player1.dead == 0) player1.makeDead (explosionSound);
			else if (player2.isPlayer (go) && player2.dead == 0) player2.makeDead (explosionSound);

			// Kills worth at least 5000 show their score 16 pixels above the object, in screen
			// coordinates.
			if (go.objectType == GameObjectManager.ENEMY && go.score >= 5000)
			{
				this.eventTextHandler.activate (engine, go.position.x - backgroundPosition.x, go.position.y - backgroundPosition.y - 16, go.score);
			}
			
			if ("submarine.g2d".Equals (go.propertiesName) 
			    || "rail_boss.g2d".Equals (go.propertiesName) 
			    || "boss1b.g2d".Equals (go.propertiesName)
			    || "boss1c_energy.g2d".Equals (go.propertiesName))
			{
				// Starts a 180-frame countdown to the normal stage clear and gives both players a
				// long invulnerability flash so they cannot die before it.
				stageClearCounter = 180;
				currentStageClear = normalStageClear;
				this.bossMeter = null;
				player1.undeadFlashingCounter = 9999;
				player2.undeadFlashingCounter = 9999;
			}
			else if (go.lastHitBy != null)
			{
				if ("main_fire_1.g2d".Equals (go.lastHitBy.propertiesName)
				    || "grenade_1.g2d".Equals (go.lastHitBy.propertiesName)
				    || "main_rocket.g2d".Equals (go.lastHitBy.propertiesName)
				    || "main_homing.g2d".Equals (go.lastHitBy.propertiesName)
				    || "plasma.g2d".Equals (go.lastHitBy.propertiesName))
				{
					player1.score += go.score;
				}
				else if ("main_fire_2.g2d".Equals (go.lastHitBy.propertiesName)
				         || "grenade_2.g2d".Equals (go.lastHitBy.propertiesName)
				         || "plasma_2.g2d".Equals (go.lastHitBy.propertiesName)
				         || "main_rocket_2.g2d".Equals (go.lastHitBy.propertiesName)
				         || "main_homing_2.g2d".Equals (go.lastHitBy.propertiesName))
				{
					player2.score += go.score;
				}
			}
		}

		/// <summary>
		/// A non-standable object touching a player is handed to that player's hit check, whose
		/// result is returned. Standing on the raft pushes it at angle 180, speeds it up, and
		/// counts frames toward the good-ending window. Every other case returns false.
		/// </summary>
		public bool collisionOccurred (GameObject gameObject1, GameObject gameObject2, Engine engine)
		{				
			if (!gameObject2.collisionStandable)
			{
				if (player1.isPlayer (gameObject1))
				{
					return player1.checkIfHit (this, engine, gameObject2, this.explosionSound, this.pickupSound, this.pickupStarSound, this.captiveSound);
				}
				else if (player2.isPlayer (gameObject1))
				{
					return player2.checkIfHit (this, engine, gameObject2, this.explosionSound, this.pickupSound, this.pickupStarSound, this.captiveSound);
				}
			}
			else if (gameObject2.propertiesName.Equals ("raft.g2d"))
			{
				this.skipRightEdgeCheck = true;
				
				// Adds 0.1 per contact frame until the speed reaches 1 or more, so the final speed
				// can be slightly above 1.
				if (gameObject2.movement.speed < 1)
				{
					gameObject2.movement.speed += 0.1f;
				}
				
				gameObject2.movement.angle = 180;
				goodEndingCounter ++;
				
				if (goodEndingCounter == 200)
				{
					engine.windowCollection.showWindow ("good_ending", true);
				}
			}
			
			return false;
		}

		/// <summary>
		/// Draws only during a game: event texts, star slots, both player HUDs and, while a boss
		/// meter is set, the boss bar.
		/// </summary>
		public void draw (Engine engine)
		{
			if (!gameIsOn) return;
			
			blinkCounter ++;
			
			// events
			this.eventTextHandler.draw(engine);
			
			// stars
			int x = 152, y = 12;
			
			// Stage D and bonus stages show six gold-star slots, and stages A to C show three
			// normal ones. The six slots start 24 pixels further left, so both rows centre on x =
			// 176. The ending shows no stars.
			if (this.stage == STAGE_ONE_D || this.stage >= BONUS_STAGE_A)
				drawGoldStars (engine, x-24, y, this.numberOfGoldStars);
			else if (this.stage != ENDING)
				drawStars (engine, x, y, this.numberOfStars);
			
			// player1

			x = 8;
			y = 4;
			
			// Player 1's HUD sits at the left edge and player 2's at x 264; both use the same
			// blink counter.
			player1.drawHud (engine, characterIntArray, x, y, blinkCounter);
			
			x = 264;
			y = 4;
			
			player2.drawHud (engine, characterIntArray, x, y, blinkCounter);
			
			// boss energy bar
			
			if (bossMeter!=null)
			{
				// Integer arithmetic runs left to right: energy is scaled to 0..100, divided by 10
				// and then 1 is added. With a max of 400 and 200 left, 100*200/400 = 50, 50/10 = 5,
				// and 5+1 gives 6 of 10 segments. The bar never shows fewer than one segment while
				// the meter is set.
				player1.drawBar (engine, 88, 22, 75, 100*bossMeter.energy/bossMeterEnergyMax/10+1, 10);
			}
		}
		
		/// <summary>
		/// Fills the first numberOfStars of three slots, 16 pixels apart; counts above three still
		/// draw three filled stars.
		/// </summary>
		private void drawStars (Engine engine, int x, int y, int numberOfStars)
		{
			for (int counter = 0; counter < 3; counter ++)
			{
				if (numberOfStars > counter)
				{
					star.draw(x+counter*16, y, 0, 0, 0, 1, 1, 1, 1, 1, 5, 1, 1, 1, false);
				}
				else
				{
					emptyStar.draw (x+counter*16, y, 0, 0, 0, 1, 1, 0.7f, 1, 1, 5, 1, 1, 1, false);
				}
			}
		}
		
		/// <summary>
		/// The same layout as drawStars, with six gold-star slots.
		/// </summary>
		private void drawGoldStars (Engine engine, int x, int y, int numberOfStars)
		{
			for (int counter = 0; counter < 6; counter ++)
			{
				if (numberOfStars > counter)
				{
					goldStar.draw(x+counter*16, y, 0, 0, 0, 1, 1, 1, 1, 1, 5, 1, 1, 1, false);
				}
				else
				{
					emptyStar.draw (x+counter*16, y, 0, 0, 0, 1, 1, 0.7f, 1, 1, 5, 1, 1, 0, false);
				}
			}
		}
		
		/// <summary>
		/// Centres the prompt on x 176: half the text width is subtracted, so a 100-pixel-wide text
		/// starts at 126.
		/// </summary>
		public void drawPressStartScreen (Engine engine)
		{
			if (!this.startPressed)
			{
				this.pressStartBkg.draw (0,0, -176, -96,0, 1, 1, 1, 1, 1, 1, 1, 1, 1, false);
				
				int width = engine.getFontCollection().getFont("font.png").getWidth (pressStartText)/2;
				
				engine.getFontCollection().getFont("font.png").drawText (176 - width,
				                                                         90, 
				                                                         this.pressStartText,
				                                                         5 );
			}
		}
		
		/// <summary>
		/// All window files load into one focus group collection and one background collection. The
		/// hiscore window is built on the same hiscoreList object, so it shows whatever entries
		/// that list holds.
		/// </summary>
		public void createWindows (WindowCollection windowCollection, Engine engine)
		{
			this.windowsFocusGroupCollection = new WindowsFocusGroupCollection (30, this, windowCollection);
			BackgroundCollection backgroundCollection = new BackgroundCollection(10);
			
			// title
			engine.windowLoader.load ("windows/title.w2d", this.windowsFocusGroupCollection,
				windowCollection, engine.imageCollection, engine.getFontCollection(), engine.animatedObjects, engine.interpolationCollection,
				backgroundCollection, engine.soundEffectCollection);
			
			engine.windowLoader.load ("windows/dialog_1.w2d", this.windowsFocusGroupCollection,
				windowCollection, engine.imageCollection, engine.getFontCollection(), engine.animatedObjects, engine.interpolationCollection,
				backgroundCollection, engine.soundEffectCollection);

			// pause
			engine.windowLoader.load ("windows/pause.w2d", this.windowsFocusGroupCollection,
				windowCollection, engine.imageCollection, engine.getFontCollection(), engine.animatedObjects,
				engine.interpolationCollection, backgroundCollection, engine.soundEffectCollection);
			
			// stage complete
			engine.windowLoader.load ("windows/stage_complete.w2d", this.windowsFocusGroupCollection,
				windowCollection, engine.imageCollection, engine.getFontCollection(), engine.animatedObjects, engine.interpolationCollection,
				backgroundCollection, engine.soundEffectCollection);
			
				// hiscore list
				this.hiscoreListWindow = new HiscoreListWindow (hiscoreList, engine.getFontCollection().getFont("font.png"), engine);
				windowCollection.add ("hiscore_list", this.hiscoreListWindow);
				
			this.windowsFocusGroupCollection.focusFirst();

		}

		public void gotFocused (WindowComponent component)
		{
			
		}

		/// <summary>
		/// Maps window parameters to flags and values that frameUpdate or shouldQuit act on later;
		/// the action argument itself is not examined. "start_game" activates the player on the
		/// controller that chose it.
		/// </summary>
		public void actionFired (string action, string parameter, int controllerIndex)
		{
			if ("start_game".Equals (parameter))
			{
				this.timeToStartGame = true;
				
				if (controllerIndex == 0) player1.active = true;
				else player2.active = true;
			}
			else if ("return_to_menu".Equals (parameter))
			{
				this.backToMainMenuActive = true;
			}
			else if ("return_to_menu_show_hiscore".Equals (parameter))
			{
				this.backToMainMenuAndShowHiscoreActive = true;
			}
			else if ("exit_game".Equals (parameter))
			{
				// In the trial, exiting shows a buy window at the menu instead of quitting;
				// "exit_game2" always quits.
				if (StaticHolder.Resources.isTrialGame())
				{
					showBuy = true;
				}
				else this.quitGame = true;
			}
			else if ("exit_game2".Equals (parameter))
			{
				this.quitGame = true;
			}
			else if ("buy_game".Equals (parameter))
			{
				// The purchase result is stored as YES (failed) or NO (succeeded) for frameUpdate
				// to act on.
				clearWindow = true;
				bool success = StaticHolder.Resources.buyGame (controllerIndex);
				
				if (!success)
				{
					failedToBuyGame = YES;
				}
				else 
				{
					failedToBuyGame = NO;
				}
			}
			else if ("full_screen".Equals (parameter))
			{
				StaticHolder.Resources.changeScreenSize (true);
			}
			else if ("windowed_screen".Equals (parameter))
			{
				StaticHolder.Resources.changeScreenSize (false);
			}
		}

		public void gotPressed (WindowButton component, int button, int controllerIndex)
		{
			
		}

		/// <summary>
		/// Saves hiscores on every call while quitGame is set, then reports whether to quit.
		/// </summary>
		public bool shouldQuit ()
		{
			if (this.quitGame)
			{
				StaticHolder.Resources.saveHiscores(hiscoreList.getList(), saveFileName);
			}
			
			return this.quitGame;
		}

		/// <summary>
		/// Runs after each fade and dispatches on action. The three-star test comes first. For
		/// example, ending stage B with three stars leads to BONUS_STAGE_B, and BONUS_STAGE_B then
		/// leads to stage C; with fewer stars, B goes straight to C. Stage D leads to the ending. A
		/// NEW_STAGE fade from a stage with no listed successor changes nothing.
		/// </summary>
		public void transitionInDone (Transition transition, Engine engine)
		{
			//   start game
			if (action == START_GAME)
			{
				// Clears per-run state before the first stage; only this path asks prepareForStage
				// to reset the players.
				numberOfGoldStars = 0;
				hiscoreList.clearSelectedProperties();
				bossMeter = null;
				stageClearCounter = 0;
				autoScrollToEnd = false;
				
				this.prepareForStage (engine, STAGE_ONE_A, true);
			}
			// new stage after fadeToBlack
			else if (action == NEW_STAGE && numberOfStars == 3
			         && (stage == STAGE_ONE_A || stage == STAGE_ONE_B || stage == STAGE_ONE_C))
			{
				if (stage == STAGE_ONE_A)
					this.prepareForStage (engine, BONUS_STAGE_A, false);
				else if (stage == STAGE_ONE_B)
					this.prepareForStage (engine, BONUS_STAGE_B, false);
				else if (stage == STAGE_ONE_C)
					this.prepareForStage (engine, BONUS_STAGE_C, false);
			}
			else if (action == NEW_STAGE && (stage == BONUS_STAGE_A || stage == STAGE_ONE_A))
			{
				this.prepareForStage (engine, STAGE_ONE_B, false);
			}
			else if (action == NEW_STAGE && (stage == BONUS_STAGE_B || stage == STAGE_ONE_B))
			{
				this.prepareForStage (engine, STAGE_ONE_C, false);
			}
			else if (action == NEW_STAGE && (stage == BONUS_STAGE_C || stage == STAGE_ONE_C))
			{
				this.prepareForStage (engine, STAGE_ONE_D, false);
			}
			else if (action == NEW_STAGE && stage == STAGE_ONE_D)
			{
				this.prepareForStage (engine, ENDING, false);
			}
			else if (action == BACK_TO_MENU)
			{
				backToMainMenu(engine, false);
			}
			else if (action == BACK_TO_MENU_SHOW_HISCORE_LIST)
			{
				backToMainMenu(engine, true);
			}
		}
		
		/// <summary>
		/// Removes all objects, then chooses a scene file, music and get-ready window for the
		/// stage. It starts the 180-frame prepare countdown, marks the game as running, resets the
		/// scroll and loads the scene. Players are reset when asked, both enter the stage, and the
		/// star count goes back to zero.
		/// </summary>
		private void prepareForStage (Engine engine, int stage, bool resetPlayers)
		{
			engine.gameObjectManager.clearAll();
			this.stage=stage;
			
			string stageFileName = "";
            
            if (stage == STAGE_ONE_A)
			{
                // Raft state for the good ending is reset at the start of each run.
                skipRightEdgeCheck = false;
                goodEndingCounter = 0;
			    stageFileName = "tst1a.s2d";
			    engine.musicCollection.play (musicStage1, true);
				engine.windowCollection.showWindow ("stage_get_ready_1a", true);
			}    
			if (stage == STAGE_ONE_B)
			{
			    stageFileName = "tst1b.s2d";
			    engine.musicCollection.play (musicStage2, true);
				engine.windowCollection.showWindow ("stage_get_ready_1b", true);
			}
			if (stage == STAGE_ONE_C)
			{
			    stageFileName = "tst.s2d";
			    engine.musicCollection.play (musicStage3, true);
				engine.windowCollection.showWindow ("stage_get_ready_1c", true);
			}
		    if (stage == STAGE_ONE_D)
			{
			    stageFileName = "tst1c.s2d";
			    engine.musicCollection.play (musicStage4, true);
				engine.windowCollection.showWindow ("stage_get_ready_1d", true);
			}
			else if (stage == BONUS_STAGE_A)
			{
			    stageFileName = "bonus_stage.s2d";
				engine.musicCollection.stop ();
				engine.windowCollection.showWindow ("stage_get_ready_bonus", true);
			}
			else if (stage == BONUS_STAGE_B)
			{
			    stageFileName = "bonus_stage_b.s2d";
				engine.musicCollection.stop ();
				engine.windowCollection.showWindow ("stage_get_ready_bonus", true);
			}
			else if (stage == BONUS_STAGE_C)
			{
			    stageFileName = "bonus_stage_c.s2d";
				engine.musicCollection.stop ();
				engine.windowCollection.showWindow ("stage_get_ready_bonus", true);
			}
			else if (stage == ENDING)
			{
				// Scores are recorded when the ending loads; all six gold stars select the good
				// ending scene.
				this.addScoresToHiscore(engine);
				
				if (numberOfGoldStars == 6)
					stageFileName = "ending_good.s2d";
				else stageFileName = "ending_bad.s2d";
			    engine.musicCollection.play (musicEnding, true);
				engine.windowCollection.showWindow ("", true);
			}

			this.stagePrepareCounter = 180;
			
			gameIsOn = true;
			backgroundPosition.x = 0;
			backgroundPosition.y = 0;
			
			// clear previous game objects
			engine.gameObjectManager.clearAll();
			
			int sceneIndex = engine.loadAndShowScene (stageFileName, true);
			mapWidth = engine.background.getMap(sceneIndex).getWidth();
			screenWidth = engine.background.screenWidthInTiles * engine.background.getMap(1).getTileWidth();
			
			if (resetPlayers)
			{
				player1.clear();
				player2.clear();
			}
			
			player1.makeMainEnterStage (engine);
			player2.makeMainEnterStage (engine);
			
			numberOfStars=0;
		}
		
		/// <summary>
		/// Only players who joined are recorded, with player index 0 or 1.
		/// </summary>
		private void addScoresToHiscore (Engine engine)
		{
			if (player1.active)
			{
				this.addToHiscore (0, player1.score, engine);
			}
			if (player2.active)
			{
				this.addToHiscore (1, player2.score, engine);
			}
		}

		/// <summary>
		/// On stage D and the ending, layer 5 sways sideways. Each call advances the phase by 1,
		/// and the sine gives an offset between -6 and 6. The x position is wrapped to a 64-pixel
		/// period and shifted by that offset plus 32; for example, pos 130 with sway 3.2 becomes 2
		/// + 35 = 37.
		/// </summary>
		public void willDrawLayer (int layerIndex, int[] pos)
		{
		     if ((stage == STAGE_ONE_D || stage == ENDING) 
				&& layerIndex == 5)
			{
				waterLayerX += 1.0f;
				
				waterSwayX = StaticHolder.Math.sin (waterLayerX) * 6;
				
				pos[0] %= 64;
				pos[0] += (int) (waterSwayX + 32);
			}
		}
		
		/// <summary>
		/// Outside stage D, a gold star ends the stage through the bonus clear after 60 frames; in
		/// stage D it only adds to the count.
		/// </summary>
		public void goldStarCollected()
		{
			this.numberOfGoldStars ++;
			
			if (this.stage != STAGE_ONE_D)
			{
				this.stageClearCounter = 60;
				this.currentStageClear = this.bonusStageClear;
			}
		}
		
		public void starCollected()
		{
			this.numberOfStars ++;
		}

		/// <summary>
		/// The third argument is 1 for player index 0 and 2 for index 1; the name comes from the
		/// username of that player number.
		/// </summary>
		public void addToHiscore (int playerNumber, int score, Engine engine)
		{
			this.hiscoreList.add (score, StaticHolder.Resources.getUsername(playerNumber), 1 + playerNumber );
		}
	}
}
