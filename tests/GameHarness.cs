using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using com.alrania.engine;
using com.alrania.engine.games;
using com.alrania.engine.gameobject;
using com.alrania.engine.scene;
using com.alrania.engine.util;
using com.alrania.engine.windowsystem;
using GameEngine2D.AdapterImpls;
using Microsoft.Xna.Framework;
using Xunit;

namespace GameEngine2D.Tests
{
	/// <summary>
	/// MonoGame holds one Game at a time, so every test that makes a Game1 runs in this collection.
	/// </summary>
	[CollectionDefinition("Game", DisableParallelization = true)]
	public class GameCollection
	{
	}

	/// <summary>
	/// A Game1 started as Program starts it, up to LoadContent and its first frame, then stepped one
	/// engine frame at a time with the buttons set on its input adapters. MonoGame's audio does not
	/// survive a second Game in one process, so the tests share one Game1, and each test after the
	/// first starts afresh through Game1.reload, which builds the Engine and Oscar as LoadContent
	/// does.
	/// </summary>
	public class GameHarness : IDisposable
	{
		static Game1 shared;

		public Game1 game;
		public Engine engine;
		public Oscar oscar;

		public GameHarness()
		{
			Directory.SetCurrentDirectory(AppContext.BaseDirectory);
			if (shared == null)
			{
				shared = new Game1(false);
				shared.IsFixedTimeStep = false;
				shared.RunOneFrame();
			}
			else
			{
				typeof(Game1).GetMethod("reload", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(shared, null);
			}
			game = shared;
			game.fullScreen = false;
			foreach (int button in new[] { 0, 1, 2, 3, 4, 5, 6, 7 })
			{
				Set(0, button, false);
				Set(1, button, false);
			}
			engine = (Engine)Field(game, "engine");
			oscar = (Oscar)Field(game, "oscar");
		}

		public static object Field(object owner, string name)
		{
			return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
		}

		internal InputAdapterImpl Input(int player)
		{
			return (InputAdapterImpl)game.adapterCollection.getInput(player);
		}

		/// <summary>
		/// Runs engine frames, each updated and drawn by Game1; returns true when the engine asked
		/// to quit.
		/// </summary>
		public bool Frames(int count)
		{
			bool quit = false;
			for (int i = 0; i < count; i++)
			{
				quit |= engine.update();
				draw.Invoke(game, new object[] { new GameTime() });
			}
			return quit;
		}

		static MethodInfo draw = typeof(Game1).GetMethod("Draw", BindingFlags.NonPublic | BindingFlags.Instance);

		/// <summary>
		/// Presses a button (a WindowInputHelper constant) for one frame, releases it, and lets
		/// the given frames pass.
		/// </summary>
		public bool Press(int player, int button, int framesAfter = 1)
		{
			Set(player, button, true);
			bool quit = Frames(1);
			Set(player, button, false);
			return quit | Frames(framesAfter);
		}

		public void Set(int player, int button, bool down)
		{
			InputAdapterImpl input = Input(player);
			switch (button)
			{
				case WindowInputHelper.UP: input.upButton = down; break;
				case WindowInputHelper.DOWN: input.downButton = down; break;
				case WindowInputHelper.LEFT: input.leftButton = down; break;
				case WindowInputHelper.RIGHT: input.rightButton = down; break;
				case WindowInputHelper.FIRE_1: input.fireButton1 = down; break;
				case WindowInputHelper.FIRE_2: input.fireButton2 = down; break;
				case WindowInputHelper.START: input.startButton = down; break;
				case WindowInputHelper.BACK: input.backButton = down; break;
			}
		}

		/// <summary>
		/// The name of the window on show, or null.
		/// </summary>
		public string Window()
		{
			WindowCollection windows = engine.windowCollection;
			for (int i = 0; i < windows.index; i++)
				if (windows.windows[i].isVisible())
					return windows.windowNames[i];
			return null;
		}

		public Player Player(int index)
		{
			return (Player)Field(oscar, index == 0 ? "player1" : "player2");
		}

		/// <summary>
		/// From the press-start screen: start, start_game on the title, and frames until the
		/// sphere has brought player 1's hero onto stage 1A.
		/// </summary>
		public Player StartGame()
		{
			Press(0, WindowInputHelper.START, 25);
			Press(0, WindowInputHelper.FIRE_1, 60);
			return UntilPlaying(Player(0));
		}

		/// <summary>
		/// Runs frames until the sphere has brought the player's hero (at most 1000).
		/// </summary>
		public Player UntilPlaying(Player player)
		{
			for (int i = 0; i < 1000 && !Playing(player); i++)
				Frames(1);
			return player;
		}

		public HiscoreList Hiscores()
		{
			return (HiscoreList)Field(oscar, "hiscoreList");
		}

		public static bool Playing(Player player)
		{
			return player.mainGubbe != null && player.mainGubbe.active && !player.mainGubbe.dead;
		}

		/// <summary>
		/// The active objects of one of the manager's pools, by .g2d name.
		/// </summary>
		public List<GameObject> Objects(int pool, string name)
		{
			List<GameObject> found = new List<GameObject>();
			for (int i = 0; i < RunningGameObjectCollection.MAX_NUMBER_OF_RUNNING_OBJECTS; i++)
			{
				GameObject go = engine.gameObjectManager.getRunningObjects(pool).get(i);
				if (go.active && go.propertiesName == name)
					found.Add(go);
			}
			return found;
		}

		/// <summary>
		/// Places a scene object of the given .g2d and script in front of the hero, as the scene
		/// wakes one.
		/// </summary>
		public GameObject Place(string g2d, string script, float x, float y, int extraInteger = 0)
		{
			GameObject init = new GameObject();
			init.setProperties(Properties(g2d));
			init.position.x = x;
			init.position.y = y;
			init.extraInteger = extraInteger;
			return engine.gameObjectManager.addObject(init.objectType, init, engine.getScriptCollection().get(script));
		}

		/// <summary>
		/// Marks every placement of the scene as woken, but those of the .g2d kept, so that only
		/// they and the objects a test places come.
		/// </summary>
		public void StripScene(string keep = null)
		{
			foreach (GameObjectInit init in (GameObjectInit[])Field(engine.getScene(), "gameObjectInits"))
				init.activated = init.gameObjectFilename != keep;
		}

		GameObjectProperties Properties(string g2d)
		{
			return ((GameObjectPropertiesCollection)Field(engine, "gameObjectPropertiesCollection")).add(g2d);
		}

		public void Dispose()
		{
		}
	}
}
