using System;
using System.IO;
using System.Reflection;
using com.alrania.engine;
using com.alrania.engine.games;
using com.alrania.engine.windowsystem;
using GameEngine2D.AdapterImpls;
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
	/// engine frame at a time with the buttons set on its input adapters.
	/// </summary>
	public class GameHarness : IDisposable
	{
		public Game1 game;
		public Engine engine;
		public Oscar oscar;

		public GameHarness()
		{
			Directory.SetCurrentDirectory(AppContext.BaseDirectory);
			game = new Game1(false);
			game.IsFixedTimeStep = false;
			game.RunOneFrame();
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
		/// Runs engine frames; returns true when the engine asked to quit.
		/// </summary>
		public bool Frames(int count)
		{
			bool quit = false;
			for (int i = 0; i < count; i++)
				quit |= engine.update();
			return quit;
		}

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

		public void Dispose()
		{
			game.Dispose();
		}
	}
}
