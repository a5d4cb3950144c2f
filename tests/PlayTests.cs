using com.alrania.engine.games;
using com.alrania.engine.gameobject;
using Microsoft.Xna.Framework.Media;
using Xunit;
using static com.alrania.engine.windowsystem.WindowInputHelper;
using static com.alrania.engine.gameobject.GameObjectManager;

namespace GameEngine2D.Tests
{
	[Collection("Game")]
	public class PlayTests
	{
		[Fact]
		public void StartGamePreparesStageOneAAndTheSphereBringsTheHero()
		{
			using GameHarness h = new GameHarness();
			h.Press(0, START, 25);
			h.Press(0, FIRE_1, 61);
			Assert.True(h.oscar.gameIsOn);
			// the fade out, while the title fades too
			h.Frames(60 + 20);
			Assert.Equal(Oscar.STAGE_ONE_A, h.oscar.stage);
			Assert.Equal("stage_get_ready_1a", h.Window());
			Assert.Equal("hr_stage_lu", MediaPlayer.Queue.ActiveSong.Name);
			h.Frames(180);
			Assert.Null(h.Window());
			Assert.Single(h.Objects(NON_INTERACITVE, "main_sphere.g2d"));
			Player player = h.StartGame();
			Assert.True(GameHarness.Playing(player));
			Assert.Equal(90, player.mainGubbe.position.x);
			Assert.Equal(160, player.mainGubbe.position.y);
			Assert.False(h.Player(1).active);
		}

		[Fact]
		public void TheHeroWalksJumpsLooksDownDropsAndTheCameraFollows()
		{
			using GameHarness h = new GameHarness();
			Player player = h.StartGame();
			h.StripScene();
			GameObject hero = player.mainGubbe;
			h.Set(0, RIGHT, true);
			h.Frames(10);
			Assert.Equal(100, hero.position.x);
			h.Frames(150);
			Assert.True(h.oscar.backgroundPosition.x > 0);
			Assert.InRange(hero.position.x - h.oscar.backgroundPosition.x, 150, 162);
			h.Set(0, RIGHT, false);
			// left stops at the screen's left edge
			h.Set(0, LEFT, true);
			h.Frames(300);
			h.Set(0, LEFT, false);
			Assert.Equal(h.oscar.backgroundPosition.x, hero.position.x);

			h.Press(0, UP, 5);
			Assert.True(hero.position.y < 150);
			h.Frames(60);
			Assert.Equal(160, hero.position.y);

			h.Set(0, DOWN, true);
			h.Frames(2);
			Assert.Equal(3, hero.animationRunnerVariables.animation);
			// down, then up on a platform drops through it
			hero.position.x = 340;
			hero.position.y = 90;
			h.Frames(30);
			Assert.Equal(96, hero.position.y);
			h.Press(0, UP, 40);
			h.Set(0, DOWN, false);
			Assert.Equal(160, hero.position.y);

			// the camera stops 8 pixels short of the map's end
			hero.position.x = h.oscar.mapWidth - 200;
			h.oscar.backgroundPosition.x = h.oscar.mapWidth - 400;
			h.Set(0, RIGHT, true);
			h.Frames(300);
			Assert.Equal(h.oscar.mapWidth - h.oscar.screenWidth - 8, h.oscar.backgroundPosition.x);
			Assert.Equal(h.oscar.backgroundPosition.x + 352, hero.position.x);
		}

		[Fact]
		public void FireKeepsTheGunFiringAndADoublePressDashesWithTheDashAbility()
		{
			using GameHarness h = new GameHarness();
			Player player = h.StartGame();
			h.StripScene();
			GameObject hero = player.mainGubbe;
			h.Press(0, FIRE_1, 29);
			Assert.Equal(5, hero.animationRunnerVariables.animation);
			Assert.NotEmpty(h.Objects(MAIN_BULLET, "main_fire_1.g2d"));
			h.Frames(2);
			Assert.Equal(4, hero.animationRunnerVariables.animation);

			// without the ability a double press only walks
			h.Press(0, RIGHT);
			h.Press(0, RIGHT, 0);
			Assert.Equal(92, hero.position.x);
			GameObject dash = h.Place("pickups.g2d", "null", hero.position.x, hero.position.y);
			dash.animationRunnerVariables.setAnimation(8);
			h.Frames(20);
			h.Press(0, RIGHT);
			h.Press(0, RIGHT, 10);
			Assert.Equal(8, hero.animationRunnerVariables.animation);
			h.Frames(30);
			Assert.Equal(94 + 90, hero.position.x);
		}

		[Fact]
		public void FallingIntoAHoleCostsAShieldAndTheSphereBringsTheHeroBack()
		{
			using GameHarness h = new GameHarness();
			Player player = h.StartGame();
			h.StripScene();
			player.mainGubbe.position.x = 20 * 32 + 16;
			player.mainGubbe.position.y = 150;
			h.oscar.backgroundPosition.x = 500;
			h.Frames(40);
			Assert.Equal(2, player.shieldPower);
			Assert.False(GameHarness.Playing(player));
			for (int i = 0; i < 400 && !GameHarness.Playing(player); i++)
				h.Frames(1);
			Assert.True(GameHarness.Playing(player));
			Assert.True(player.undeadFlashingCounter > 0);
		}
	}
}
