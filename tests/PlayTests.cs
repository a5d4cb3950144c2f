/*
 * Plays stage one through GameHarness and checks gameplay rules by frame counts, positions,
 * animations and scores. Most tests start a game and strip the scene. They then place objects by
 * their g2d name next to the hero and step frames, so no other object changes the result.
 * MirrorRecorder replaces one of the hero's images to capture the horizontal mirroring it is drawn
 * with.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.games;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.util;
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
			// Start opens the title menu, and fire on its first button starts the game; gameIsOn
			// is set within the 61 frames that follow.
			h.Press(0, START, 25);
			h.Press(0, FIRE_1, 61);
			Assert.True(h.oscar.gameIsOn);
			// the fade out, while the title fades too
			h.Frames(60 + 20);
			Assert.Equal(Oscar.STAGE_ONE_A, h.oscar.stage);
			Assert.Equal("stage_get_ready_1a", h.Window());
			Assert.Equal("hr_stage_lu", MediaPlayer.Queue.ActiveSong.Name);
			// 180 more frames close the get-ready window, with the hero still on his way inside
			// main_sphere.
			h.Frames(180);
			Assert.Null(h.Window());
			Assert.Single(h.Objects(NON_INTERACTIVE, "main_sphere.g2d"));
			Player player = h.StartGame();
			Assert.True(GameHarness.Playing(player));
			// The hero lands at x 90, y 160; 160 is the ground line that later jumps and drops
			// return to.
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
			// Walking moves one pixel a frame: 10 frames from x 90 give 100.
			Assert.Equal(100, hero.position.x);
			h.Frames(150);
			Assert.True(h.oscar.backgroundPosition.x > 0);
			// After 160 frames the camera has scrolled, and it keeps the hero 150 to 162 pixels
			// right of the screen's left edge.
			Assert.InRange(hero.position.x - h.oscar.backgroundPosition.x, 150, 162);
			h.Set(0, RIGHT, false);
			// left stops at the screen's left edge
			h.Set(0, LEFT, true);
			h.Frames(300);
			h.Set(0, LEFT, false);
			// Held long enough, left pins the hero to the background position, which is the
			// screen's left edge.
			Assert.Equal(h.oscar.backgroundPosition.x, hero.position.x);
			// standing, a still of one keyframe, still faces left
			MirrorRecorder recorder = new MirrorRecorder();
			// Animation 4 is the standing still. Both its root and view joints get the recorder,
			// so whichever of them draws reports the mirroring.
			foreach (Joint joint in new[] { hero.animatedObject.animations[4].frames[0].rootJoint, hero.animatedObject.animations[4].frames[0].viewJoint })
				((Image2D[])GameHarness.Field(joint.image, "images"))[0] = recorder;
			h.Frames(2);
			Assert.Equal(4, hero.animationRunnerVariables.animation);
			// mirrorX of -1 is the flipped drawing, showing the hero still facing left after
			// walking left.
			Assert.Equal(-1, recorder.mirrorX);

			// UP jumps: five frames after the press the hero is above 150, and 60 frames later he
			// is back on the ground at 160.
			h.Press(0, UP, 5);
			Assert.True(hero.position.y < 150);
			h.Frames(60);
			Assert.Equal(160, hero.position.y);

			h.Set(0, DOWN, true);
			h.Frames(2);
			// Holding down switches to animation 3.
			Assert.Equal(3, hero.animationRunnerVariables.animation);
			// down, then up on a platform drops through it
			hero.position.x = 340;
			hero.position.y = 90;
			h.Frames(30);
			// Put at y 90 above a platform, the hero falls and rests at 96 on it.
			Assert.Equal(96, hero.position.y);
			h.Press(0, UP, 40);
			h.Set(0, DOWN, false);
			// The 40 frames after the up press are enough for the drop to reach the ground at 160.
			Assert.Equal(160, hero.position.y);

			// the camera stops 8 pixels short of the map's end
			hero.position.x = h.oscar.mapWidth - 20;
			// The background starts 370 short of the map's end. Holding right scrolls it until it
			// stops at mapWidth - screenWidth - 8, while the hero walks on to 352 pixels into the
			// screen.
			h.oscar.backgroundPosition.x = h.oscar.mapWidth - 370;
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
			// One frame of fire and 29 more frames still show animation 5 and main_fire_1 shots;
			// two frames later the hero is back at standing animation 4.
			h.Press(0, FIRE_1, 29);
			Assert.Equal(5, hero.animationRunnerVariables.animation);
			Assert.NotEmpty(h.Objects(MAIN_BULLET, "main_fire_1.g2d"));
			h.Frames(2);
			Assert.Equal(4, hero.animationRunnerVariables.animation);

			// without the ability a double press only walks
			h.Press(0, RIGHT);
			h.Press(0, RIGHT, 0);
			// Each one-frame press walks one pixel, so the double press takes 90 to 92 without
			// starting a dash.
			Assert.Equal(92, hero.position.x);
			// Animation 8 of pickups.g2d is the dash ability, and the 20 frames let the hero
			// collect it.
			GameObject dash = h.Place("pickups.g2d", "null", hero.position.x, hero.position.y);
			dash.animationRunnerVariables.setAnimation(8);
			h.Frames(20);
			h.Press(0, RIGHT);
			h.Press(0, RIGHT, 10);
			Assert.Equal(8, hero.animationRunnerVariables.animation);
			h.Frames(30);
			// Two more walking frames bring the hero to 94, and the double press now starts
			// animation 8, the dash, which carries him 90 pixels further.
			Assert.Equal(94 + 90, hero.position.x);
		}

		[Fact]
		public void FallingIntoAHoleCostsAShieldAndTheSphereBringsTheHeroBack()
		{
			using GameHarness h = new GameHarness();
			Player player = h.StartGame();
			h.StripScene();
			h.oscar.backgroundPosition.x = h.oscar.mapWidth - 360;
			// Puts the hero over tile 77 of 32 pixels, at its centre x 2480, with the camera near
			// the map's end. He falls through the hole there within 40 frames and loses one of his
			// three shields.
			player.mainGubbe.position.x = 77 * 32 + 16;
			player.mainGubbe.position.y = 150;
			h.Frames(40);
			Assert.Equal(2, player.shieldPower);
			Assert.False(GameHarness.Playing(player));
			// Waits at most 400 frames for the sphere to bring the hero back, flashing with
			// undeadFlashingCounter above 0.
			for (int i = 0; i < 400 && !GameHarness.Playing(player); i++)
				h.Frames(1);
			Assert.True(GameHarness.Playing(player));
			Assert.True(player.undeadFlashingCounter > 0);
		}

		[Fact]
		public void AKilledEnemyDropsThePickupItsExtraIntegerChoosesAndItsScoreGoesToTheShooter()
		{
			using GameHarness h = new GameHarness();
			Player player = h.StartGame();
			h.StripScene();
			// The walker's extra integer, 0 here, chooses its drop: the fire power pickup, shown
			// as animation 0.
			GameObject walker = h.Place("walker.g2d", "walker.txt", 150, 160, 0);
			h.Press(0, FIRE_1, 40);
			// Killed means either inactive or dead.
			Assert.False(walker.active && !walker.dead);
			Assert.Equal(100, player.score);
			GameObject pickup = Assert.Single(h.Objects(PICKUP, "pickups.g2d"));
			Assert.Equal(0, pickup.animationRunnerVariables.animation);
			h.Set(0, RIGHT, true);
			// Walking right for 70 frames reaches the dropped pickup, and collecting it raises
			// firePower from 0 to 1.
			h.Frames(70);
			h.Set(0, RIGHT, false);
			Assert.False(pickup.active);
			Assert.Equal(1, player.firePower);

			// the secondary weapon pickup turns grenade, laser, homing, rockets in turn
			h.Place("walker.g2d", "null", player.mainGubbe.position.x + 40, 160, 1).energy = 0;
			h.Frames(70);
			// After 70 frames the cycling pickup shows animation 3, the kind
			// PickupKindsAndTheirRepeats collects as secondary weapon 1.
			Assert.Equal(3, Assert.Single(h.Objects(PICKUP, "pickups.g2d")).animationRunnerVariables.animation);
		}

		[Fact]
		public void PickupKindsAndTheirRepeats()
		{
			using GameHarness h = new GameHarness();
			Player player = h.StartGame();
			h.StripScene();
			// Places a pickup of the given kind on the hero, gives it two frames, checks it was
			// taken and returns the score it added.
			int Collect(int kind)
			{
				int score = player.score;
				GameObject pickup = h.Place("pickups.g2d", "null", player.mainGubbe.position.x, 160);
				pickup.animationRunnerVariables.setAnimation(kind);
				h.Frames(2);
				Assert.False(pickup.active);
				return player.score - score;
			}
			// Kind 0 raises fire power one level at a time up to 3 without scoring; at the cap it
			// scores 1000 instead.
			for (int level = 1; level <= 3; level++)
			{
				Assert.Equal(0, Collect(0));
				Assert.Equal(level, player.firePower);
			}
			Assert.Equal(1000, Collect(0));
			Assert.Equal(3, player.firePower);
			// Kinds 1, 3, 4 and 5 select secondary weapons 0 to 3. The first pickup of a kind
			// scores nothing, and a second of the same kind scores 1000.
			int[] weapons = { 1, 3, 4, 5 };
			for (int weapon = 0; weapon < 4; weapon++)
			{
				Assert.Equal(0, Collect(weapons[weapon]));
				Assert.Equal(weapon, player.currentSecondaryWeapon);
				Assert.Equal(1000, Collect(weapons[weapon]));
			}
			// Kinds 2 and 8 score only when repeated. Kind 7 scores 1000 at a full shield of 3,
			// while at shield 2 it restores 3 without scoring.
			Assert.Equal(0, Collect(2));
			Assert.Equal(1000, Collect(2));
			Assert.Equal(0, Collect(8));
			Assert.Equal(1000, Collect(8));
			Assert.Equal(1000, Collect(7));
			Assert.Equal(3, player.shieldPower);
			player.shieldPower = 2;
			Assert.Equal(0, Collect(7));
			Assert.Equal(3, player.shieldPower);
			// Kind 10 scores 5000 on its first collection.
			Assert.Equal(5000, Collect(10));

			// Kind 6 adds a main_pod, and a second pod pickup scores 1000 instead.
			Assert.Equal(0, Collect(6));
			Assert.Single(h.Objects(NON_INTERACTIVE, "main_pod.g2d"));
			Assert.Equal(1000, Collect(6));

			GameObject enemy = h.Place("walker.g2d", "null", player.mainGubbe.position.x + 150, 160);
			GameObject bullet = h.Place("enemy_bullet.g2d", "null", player.mainGubbe.position.x + 100, 100);
			// Kind 9 kills the walker 150 pixels away, ends the enemy bullet and leaves a
			// smart_bomb object, while scoring nothing.
			Assert.Equal(0, Collect(9));
			Assert.True(enemy.dead);
			Assert.False(bullet.active && !bullet.dead);
			Assert.Single(h.Objects(NON_INTERACTIVE, "smart_bomb.g2d"));
		}

		[Fact]
		public void SecondaryWeaponsSwapForTheGrenadeWithTheirReloadsAndFirePowerSetsTheShots()
		{
			using GameHarness h = new GameHarness();
			Player player = h.StartGame();
			h.StripScene();
			// Indexed by weapon number, GRENADE through ROCKET: the shot each weapon fires, and
			// the reload that firing sets in lastFiredSecondaryWeaponCounter.
			string[] names = { "grenade_1.g2d", "plasma.g2d", "main_homing.g2d", "main_rocket.g2d" };
			int[] reloads = { 20, 10, 60, 10 };
			for (int weapon = Player.GRENADE; weapon <= Player.ROCKET; weapon++)
			{
				player.currentSecondaryWeapon = weapon;
				// Zeroing the counter lets the weapon fire at once; the 40 frames between weapons
				// separate each weapon's shot from the next.
				player.lastFiredSecondaryWeaponCounter = 0;
				h.Press(0, FIRE_1, 1);
				Assert.Single(h.Objects(MAIN_BULLET, names[weapon]));
				Assert.Equal(reloads[weapon], player.lastFiredSecondaryWeaponCounter);
				h.Frames(40);
			}
			// homing turns toward the closest enemy
			GameObject enemy = h.Place("flyer.g2d", "null", player.mainGubbe.position.x + 100, 40);
			player.currentSecondaryWeapon = Player.HOMING;
			player.lastFiredSecondaryWeaponCounter = 0;
			h.Press(0, FIRE_1, 10);
			GameObject homing = h.Objects(MAIN_BULLET, "main_homing.g2d")[0];
			// The flyer is 100 pixels ahead and high up, and after 10 frames the homing shot's
			// angle lies between 100 and 175.
			Assert.InRange(homing.movement.angle, 100, 175);

			player.currentSecondaryWeapon = Player.NONE;
			// Per fire power 0 to 3, the main shot's energy, animation and speed. Powers 2 and 3
			// differ only in speed, 8 against 10.
			int[] energy = { 50, 100, 150, 150 }, animation = { 0, 2, 3, 3 }, speed = { 8, 8, 8, 10 };
			for (int power = 0; power <= 3; power++)
			{
				h.Frames(40);
				// Earlier shots are cleared, so Assert.Single sees only the new one.
				h.engine.gameObjectManager.getRunningObjects(MAIN_BULLET).clear();
				player.firePower = power;
				h.Press(0, FIRE_1, 1);
				GameObject shot = Assert.Single(h.Objects(MAIN_BULLET, "main_fire_1.g2d"));
				Assert.Equal(energy[power], shot.energy);
				Assert.Equal(animation[power], shot.animationRunnerVariables.animation);
				Assert.Equal(speed[power], shot.movement.speed);
			}
		}

		[Fact]
		public void APodTrailsTheHeroAndFiresWithIt()
		{
			using GameHarness h = new GameHarness();
			Player player = h.StartGame();
			h.StripScene();
			// Animation 6 is the pod pickup.
			h.Place("pickups.g2d", "null", player.mainGubbe.position.x, 160).animationRunnerVariables.setAnimation(6);
			h.Frames(2);
			GameObject pod = Assert.Single(h.Objects(NON_INTERACTIVE, "main_pod.g2d"));
			float x = pod.position.x;
			h.Set(0, RIGHT, true);
			h.Frames(200);
			h.Set(0, RIGHT, false);
			Assert.True(pod.position.x > x + 100);
			// The pod's y stays 37 to 39 less than the hero's while it trails him.
			Assert.InRange(pod.position.y - player.mainGubbe.position.y, -39, -37);
			h.Press(0, FIRE_1, 2);
			Assert.Equal(1, pod.animationRunnerVariables.animation);
			// A shot within 2 pixels of the pod's height shows that the pod fired with the hero.
			Assert.Contains(h.Objects(MAIN_BULLET, "main_fire_1.g2d"), shot => System.Math.Abs(shot.position.y - pod.position.y) < 2);
		}

		[Fact]
		public void AHitCostsAShieldThenTheHeroFlashesAndOnlyBulletsHurtIt()
		{
			using GameHarness h = new GameHarness();
			Player player = h.StartGame();
			h.StripScene();
			h.Frames(30);
			// Zeroing the flashing counter leaves the hero open to the walker placed 4 pixels
			// away, and its touch takes shield 3 down to 2.
			player.undeadFlashingCounter = 0;
			h.Place("walker.g2d", "null", player.mainGubbe.position.x + 4, 160);
			h.Frames(2);
			Assert.Equal(2, player.shieldPower);
			Assert.Single(h.Objects(NON_INTERACTIVE, "main_sphere.g2d"));
			for (int i = 0; i < 400 && !GameHarness.Playing(player); i++)
				h.Frames(1);
			// Back in play the counter is within 10 of DEAD_FLASH_COUNTER; while it runs, a
			// walker's touch costs no shield, but an enemy bullet does.
			Assert.True(player.undeadFlashingCounter > Player.DEAD_FLASH_COUNTER - 10);
			h.Place("walker.g2d", "null", player.mainGubbe.position.x + 4, 160);
			h.Frames(2);
			Assert.Equal(2, player.shieldPower);
			// Enemies are cleared, so only the bullet can touch the hero.
			h.engine.gameObjectManager.getRunningObjects(ENEMY).clear();
			GameObject bullet = h.Place("enemy_bullet.g2d", "null", player.mainGubbe.position.x, 150);
			h.Frames(2);
			Assert.Equal(1, player.shieldPower);
			// the bullet loses the hero's energy and dies
			Assert.True(bullet.dead);
		}

		/// <summary>
		/// Records the horizontal mirroring an image is last drawn with.
		/// </summary>
		class MirrorRecorder : Image2D
		{
			/// <summary>
			/// Set by the transformed draw overload that the hero's animation calls; the other
			/// overloads draw nothing.
			/// </summary>
			public int mirrorX;
			public void draw(float x, float y, float pivotX, float pivotY, float rotation, int mirrorX, int mirrorY, float alpha, float scaleX, float scaleY, float z, float r, float g, float b, bool blink) { this.mirrorX = mirrorX; }
			public void draw(float x, float y, float z, int sourceX, int sourceY, int sourceWidth, int sourceHeight, float r, float g, float b, float a) { }
			public void draw(float x, float y, float z, int w, int h, int sourceX, int sourceY, int sourceWidth, int sourceHeight, float r, float g, float b, float a) { }
			public void update() { }
			/// <summary>
			/// Fixed width 10 and height 26 are reported in place of the replaced image's size.
			/// </summary>
			public int getWidth() { return 10; }
			public int getHeight() { return 26; }
		}

		[Fact]
		public void TheShooterScoresTheKillAndBigScoresRiseAsText()
		{
			using GameHarness h = new GameHarness();
			Player player = h.StartGame();
			h.StripScene();
			GameObject big = h.Place("big.g2d", "null", player.mainGubbe.position.x + 60, 160);
			// With energy 1, a single main shot kills the big enemy.
			big.energy = 1;
			h.Press(0, FIRE_1, 20);
			Assert.True(big.dead);
			Assert.Equal(5000, player.score);
			// eventTextData is private and read by reflection; an active entry with integer set is
			// the rising score text.
			object[] texts = (object[])GameHarness.Field(h.oscar.eventTextHandler, "eventTextData");
			Assert.Contains(texts, text => ((EventText)text).active && ((EventText)text).integer);
		}

		[Fact]
		public void WithNoShieldLeftTheGameEndsAndTheScoreEntersTheHiscoreList()
		{
			using GameHarness h = new GameHarness();
			Player player = h.StartGame();
			h.StripScene();
			h.Frames(30);
			// At 60000 with one shield left, the walker's touch takes the last shield, so no
			// sphere comes to bring the hero back.
			player.score = 60000;
			player.shieldPower = 1;
			player.undeadFlashingCounter = 0;
			h.Place("walker.g2d", "null", player.mainGubbe.position.x + 4, 160);
			h.Frames(2);
			Assert.Equal(0, player.shieldPower);
			Assert.Empty(h.Objects(NON_INTERACTIVE, "main_sphere.g2d"));
			// DEAD_COUNTER frames later game_over opens. 265 more frames of windows and fades end
			// the game on the hiscore list.
			h.Frames(Player.DEAD_COUNTER);
			Assert.Equal("game_over", h.Window());
			h.Frames(120 + 60 + 60 + 25);
			Assert.False(h.oscar.gameIsOn);
			Assert.Equal("hiscore_list", h.Window());
			HiscoreList list = h.Hiscores();
			// 60000 enters at index 2, and only that entry is marked selected, 1 against 0 for the
			// top entry.
			Assert.Equal(60000, list.getScore(2));
			Assert.Equal(1, list.getSelectedProperty(2));
			Assert.Equal(0, list.getSelectedProperty(0));
		}

		[Fact]
		public void StartPausesAndBackShowsTheControls()
		{
			using GameHarness h = new GameHarness();
			Player player = h.StartGame();
			h.StripScene();
			// Start during play opens the pause menu, and the held right key no longer moves the
			// hero.
			h.Press(0, START, 25);
			Assert.Equal("pause_menu", h.Window());
			float x = player.mainGubbe.position.x;
			h.Set(0, RIGHT, true);
			h.Frames(10);
			h.Set(0, RIGHT, false);
			Assert.Equal(x, player.mainGubbe.position.x);
			h.Press(0, FIRE_1, 25);
			Assert.Null(h.Window());
			// Back opens the controller window, and fire closes it again.
			h.Press(0, BACK, 25);
			Assert.Equal("controller", h.Window());
			h.Press(0, FIRE_1, 25);
			Assert.Null(h.Window());
			h.Press(0, START, 25);
			// The pause menu's second button leaves the game for the title screen within 90
			// frames.
			h.Press(0, DOWN);
			h.Press(0, FIRE_1, 90);
			Assert.False(h.oscar.gameIsOn);
			Assert.Equal("title_screen", h.Window());
		}
	}
}
