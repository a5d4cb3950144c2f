/*
 * Runs Game1 through its real input path. Virtual pads from StartupHook raise SDL events, and each
 * frame pumps the platform's SdlRunLoop, then calls the protected Update and Draw by reflection.
 * The test checks that pads claim player slots in the order they press Start, and that a pad
 * joining mid-game gets its own player, movement and score.
 */
using System.Reflection;
using com.alrania.engine.games;
using com.alrania.engine.gameobject;
using Microsoft.Xna.Framework;
using Xunit;
using static com.alrania.engine.gameobject.GameObjectManager;

namespace GameEngine2D.Tests
{
	/// <summary>
	/// Game1.Update with the virtual pads, its SDL events pumped as MonoGame's run loop pumps them.
	/// </summary>
	[Collection("Game")]
	public class PadTests
	{
		GameHarness h = new GameHarness();

		void Frames(int count)
		{
			// Platform is a non-public field of Game. Its SDL loop runs before Update each frame,
			// so a pad change is seen in that same frame.
			object platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(h.game);
			for (int i = 0; i < count; i++)
			{
				platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(platform, null);
				typeof(Game1).GetMethod("Update", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(h.game, new object[] { new GameTime() });
				typeof(Game1).GetMethod("Draw", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(h.game, new object[] { new GameTime() });
			}
		}

		void Press(int pad, string button, int framesAfter)
		{
			// The button is held for exactly one frame, then released and followed by framesAfter
			// idle frames.
			StartupHook.Press(pad, button, true);
			Frames(1);
			StartupHook.Press(pad, button, false);
			Frames(framesAfter);
		}

		[Fact]
		public void PadsClaimPlayerSlotsInTheOrderOfTheirStartAndPlayerTwoJoinsDuringPlay()
		{
			StartupHook.Initialize();
			Frames(1);
			Assert.True(h.game.IsActive);
			Press(1, "Start", 25);
			Assert.Equal("title_screen", h.Window());
			Press(1, "A", 60);
			// Waits at most 1000 frames for player one to come into play, and stops as soon as
			// Playing is true.
			for (int i = 0; i < 1000 && !GameHarness.Playing(h.Player(0)); i++)
				Frames(1);
			h.StripScene();
			Assert.False(h.Player(1).active);

			Press(2, "Start", 2);
			Player two = h.Player(1);
			Assert.True(two.active);
			Assert.Equal("main_char_2.g2d", two.mainGubbe.propertiesName);
			Assert.True(two.undeadFlashingCounter > 170);
			Assert.Null(h.Window());

			// pad 2 now moves player 2 alone, and his shots score for him
			float x1 = h.Player(0).mainGubbe.position.x, x2 = two.mainGubbe.position.x;
			StartupHook.Press(2, "Right", true);
			Frames(10);
			StartupHook.Press(2, "Right", false);
			Assert.Equal(x1, h.Player(0).mainGubbe.position.x);
			// Pad 2 alone moves player two, one pixel a frame: 10 frames give x2 + 10.
			Assert.Equal(x2 + 10, two.mainGubbe.position.x);
			h.Place("walker.g2d", "null", two.mainGubbe.position.x + 40, 160);
			Press(2, "A", 40);
			Assert.Equal(100, two.score);
			Assert.Equal(0, h.Player(0).score);
		}
	}
}
