/*
 * Checks the flow between stages. It covers boss arrival and death, the stage-clear windows, the
 * bonus stages that three stars open, the stage order, the endings chosen by gold stars, hostages,
 * the trial limit and the boss energy bar. Tests that must play past the trial set
 * Guide.paidForTest, and Dispose clears it again. Scene and NextStage reach into Engine and Oscar
 * by reflection, so they depend on the private names sceneNames, currentScene and action.
 */
using System;
using System.Linq;
using com.alrania.engine;
using com.alrania.engine.games;
using com.alrania.engine.gameobject;
using com.alrania.engine.util;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using Xunit;
using static com.alrania.engine.windowsystem.WindowInputHelper;
using static com.alrania.engine.gameobject.GameObjectManager;

namespace GameEngine2D.Tests
{
	[Collection("Game")]
	public class StageFlowTests : IDisposable
	{
		/// <summary>
		/// xUnit creates a new instance for each test, so every test gets a fresh harness.
		/// </summary>
		GameHarness h = new GameHarness();

		public void Dispose()
		{
			// paidForTest is static, so leaving it true would carry into later tests of the
			// collection.
			Guide.paidForTest = false;
		}

		string Scene()
		{
			// Looks up the file name of the engine's current scene index.
			return ((string[])GameHarness.Field(h.engine, "sceneNames"))[(int)GameHarness.Field(h.engine, "currentScene")];
		}

		/// <summary>
		/// Fades to the next stage as Oscar does after a stage's end.
		/// </summary>
		void NextStage(int fromStage, int stars, int goldStars = 0)
		{
			// Sets the stage and star counts, forces action to 1 and calls transitionInDone at
			// once. Oscar then picks the next stage from these counts without waiting for any
			// fade.
			h.oscar.stage = fromStage;
			h.oscar.numberOfStars = stars;
			h.oscar.numberOfGoldStars = goldStars;
			typeof(Oscar).GetField("action", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(h.oscar, 1);
			h.oscar.transitionInDone(null, h.engine);
		}

		void Collect(Player player, string g2d, int extraInteger = 0)
		{
			// Placed on the hero at y 150, so the object is collected within the two frames.
			h.Place(g2d, "null", player.mainGubbe.position.x, 150, extraInteger);
			h.Frames(2);
		}

		[Fact]
		public void ABossScrollsToTheEndAndItsDeathClearsTheStageAndTheNextStageFollows()
		{
			Guide.paidForTest = true;
			Player player = h.StartGame();
			h.StripScene();
			GameObject boss = h.Place("submarine.g2d", "null", player.mainGubbe.position.x + 250, 150);
			// The boss's arrival switches the music to hr_boss and makes it the bossMeter.
			Assert.Equal("hr_boss", MediaPlayer.Queue.ActiveSong.Name);
			Assert.Same(boss, GameHarness.Field(h.oscar, "bossMeter"));
			h.Frames(10);
			// Ten frames scroll the background ten pixels with no input from the player.
			Assert.Equal(10, h.oscar.backgroundPosition.x);
			boss.energy = 0;
			h.Frames(2);
			// The boss's death leaves the hero untouchable, with a counter above 9000.
			Assert.True(player.undeadFlashingCounter > 9000);
			h.Frames(180);
			Assert.Equal("stage_complete_0_stars", h.Window());
			Assert.Equal("gain", MediaPlayer.Queue.ActiveSong.Name);
			// The stage-clear window, the fades and the get-ready take 500 frames, ending at stage
			// one B on tst1b.s2d.
			h.Frames(360 + 60 + 60 + 20);
			Assert.Equal(Oscar.STAGE_ONE_B, h.oscar.stage);
			Assert.Equal("tst1b.s2d", Scene());
			Assert.Equal("stage_get_ready_1b", h.Window());
			Assert.Equal("hr_stage", MediaPlayer.Queue.ActiveSong.Name);
		}

		[Fact]
		public void ThreeStarsLeadToTheBonusStageWhoseGoldStarEndsIt()
		{
			Guide.paidForTest = true;
			Player player = h.StartGame();
			h.StripScene();
			for (int i = 0; i < 3; i++)
				Collect(player, "star.g2d");
			Assert.Equal(3, h.oscar.numberOfStars);
			// Three stars at 500 each give 1500.
			Assert.Equal(1500, player.score);
			h.Place("boss1b.g2d", "null", player.mainGubbe.position.x + 250, 150).energy = 0;
			h.Frames(2 + 180);
			Assert.Equal("stage_complete_3_stars", h.Window());
			h.Frames(360 + 60);
			// With three stars, stage one A leads to BONUS_STAGE_A instead of one B.
			Assert.Equal(Oscar.BONUS_STAGE_A, h.oscar.stage);
			Assert.Equal("bonus_stage.s2d", Scene());
			h.Frames(60 + 20);
			Assert.Equal("stage_get_ready_bonus", h.Window());
			h.UntilPlaying(player);
			h.StripScene();
			Collect(player, "star_gold.g2d");
			// One gold star ends the bonus stage, and 480 frames later play goes on at stage one
			// B.
			Assert.Equal(1, h.oscar.numberOfGoldStars);
			h.Frames(60 + 360 + 60);
			Assert.Equal(Oscar.STAGE_ONE_B, h.oscar.stage);
		}

		[Fact]
		public void TheStageOrderWithAndWithoutThreeStars()
		{
			h.StartGame();
			// Rows of from-stage, stars and expected next stage. Three stars after A, B or C open
			// that bonus stage, fewer skip it, each bonus stage leads to the next normal stage,
			// and D leads to the ending.
			int[,] order =
			{
				{ Oscar.STAGE_ONE_A, 3, Oscar.BONUS_STAGE_A }, { Oscar.STAGE_ONE_A, 2, Oscar.STAGE_ONE_B },
				{ Oscar.BONUS_STAGE_A, 0, Oscar.STAGE_ONE_B }, { Oscar.STAGE_ONE_B, 3, Oscar.BONUS_STAGE_B },
				{ Oscar.STAGE_ONE_B, 0, Oscar.STAGE_ONE_C }, { Oscar.BONUS_STAGE_B, 0, Oscar.STAGE_ONE_C },
				{ Oscar.STAGE_ONE_C, 3, Oscar.BONUS_STAGE_C }, { Oscar.STAGE_ONE_C, 1, Oscar.STAGE_ONE_D },
				{ Oscar.BONUS_STAGE_C, 0, Oscar.STAGE_ONE_D }, { Oscar.STAGE_ONE_D, 3, Oscar.ENDING },
			};
			for (int i = 0; i < order.GetLength(0); i++)
			{
				NextStage(order[i, 0], order[i, 1]);
				Assert.Equal(order[i, 2], h.oscar.stage);
			}
		}

		[Fact]
		public void SixGoldStarsChooseTheGoodEndingWhereTheRaftSailsAndFewerTheBad()
		{
			Player player = h.StartGame();
			player.score = 70000;
			// Five gold stars give the bad ending, and entering it already puts 70000 into the
			// hiscores at index 2.
			NextStage(Oscar.STAGE_ONE_D, 0, 5);
			Assert.Equal("ending_bad.s2d", Scene());
			HiscoreList list = h.Hiscores();
			Assert.Equal(70000, list.getScore(2));

			NextStage(Oscar.STAGE_ONE_D, 0, 6);
			Assert.Equal("ending_good.s2d", Scene());
			h.UntilPlaying(player);
			h.StripScene();
			// A raft 30 pixels ahead of the hero. After 199 frames it sails at speed 1, to three
			// decimals, with the hero aboard past x 250, and 25 more frames open good_ending.
			GameObject raft = h.Place("raft.g2d", "null", player.mainGubbe.position.x + 30, 160);
			h.Frames(199);
			Assert.Null(h.Window());
			Assert.Equal(1, raft.movement.speed, 3);
			// the hero stands on the raft and sails with it
			Assert.True(player.mainGubbe.position.x > 250);
			h.Frames(25);
			Assert.Equal("good_ending", h.Window());
			// Fire and 145 frames of fades close good_ending onto the hiscore list.
			h.Press(0, FIRE_1, 60 + 60 + 25);
			Assert.Equal("hiscore_list", h.Window());
		}

		[Fact]
		public void NormalStageClearShowsTheWindowForTheStarsAndInStageOneDTheGoldStars()
		{
			h.StartGame();
			string[] windows = { "stage_complete_0_stars", "stage_complete_1_stars", "stage_complete_2_stars", "stage_complete_3_stars" };
			for (int stars = 0; stars <= 3; stars++)
			{
				h.oscar.numberOfStars = stars;
				// Runs the stage-clear action directly. 25 frames later the window matches the
				// star count, and stageTransitionCounter has counted 25 down from 360.
				new NormalStageClear().action(h.oscar, h.engine);
				h.Frames(25);
				Assert.Equal(windows[stars], h.Window());
				Assert.Equal(360 - 25, h.oscar.stageTransitionCounter);
			}
			// In stage one D the window reports the gold stars instead: six give all, five give
			// not all.
			h.oscar.stage = Oscar.STAGE_ONE_D;
			h.oscar.numberOfGoldStars = 6;
			new NormalStageClear().action(h.oscar, h.engine);
			h.Frames(25);
			Assert.Equal("stage_complete_all_gold_stars", h.Window());
			h.oscar.numberOfGoldStars = 5;
			new NormalStageClear().action(h.oscar, h.engine);
			h.Frames(25);
			Assert.Equal("stage_complete_not_all_gold_stars", h.Window());
		}

		[Fact]
		public void AHostageShowsItsDialogAndTheBadEndingOneTheBadEnding()
		{
			Player player = h.StartGame();
			h.StripScene();
			// A hostage with extra integer 3 opens dialog_4. After its fade, fire closes the
			// dialog, removes the hostage and play goes on.
			Collect(player, "hostage.g2d", 3);
			Assert.Equal("dialog_4", h.Window());
			h.Frames(25);
			h.Press(0, FIRE_1, 50);
			Assert.Null(h.Window());
			Assert.Empty(h.Objects(PICKUP, "hostage.g2d"));
			Assert.True(GameHarness.Playing(player));
			// Extra integer BAD_ENDING opens WINDOW_BAD_ENDING instead of a dialog.
			Collect(player, "hostage.g2d", Oscar.BAD_ENDING);
			Assert.Equal(Oscar.WINDOW_BAD_ENDING, h.Window());
		}

		[Fact]
		public void InTheTrialTheFirstBossOutlivesItsScrollByTwoPlayersAndTheTrialWindowEndsTheGame()
		{
			Player[] players = { h.StartGame(), null };
			// Player two joins with Start on pad 1, and UntilPlaying waits until he is in play.
			h.Press(1, START, 1);
			players[1] = h.UntilPlaying(h.Player(1));
			// The strip spares submarine.g2d, so the boss can still arrive.
			h.StripScene("submarine.g2d");
			players[0].score = 80000;
			for (int i = 0; i < 2; i++)
			{
				// a pod each
				h.Place("pickups.g2d", "null", players[i].mainGubbe.position.x, 160).animationRunnerVariables.setAnimation(6);
				h.Frames(2);
				players[i].firePower = 3;
				players[i].currentSecondaryWeapon = Player.GRENADE;
				// The players start at 2150 and 2130, with the camera at 2000, so the boss comes
				// into range soon.
				players[i].mainGubbe.position.x = 2150 - 20 * i;
			}
			h.oscar.backgroundPosition.x = 2000;
			// both walk up to the boss and fire all they have from its arrival
			GameObject boss = null;
			// Runs at most 600 frames, until a window opens. Each player walks to 100 pixels short
			// of the boss, player two 110, and fires on every fourth frame once the boss is there.
			for (int frame = 0; frame < 600 && h.Window() == null; frame++)
			{
				boss ??= h.Objects(ENEMY, "submarine.g2d").FirstOrDefault();
				for (int i = 0; i < 2; i++)
				{
					h.Set(i, RIGHT, boss == null || players[i].mainGubbe.position.x < boss.position.x - 100 - 10 * i);
					h.Set(i, FIRE_1, boss != null && frame % 4 == 0);
				}
				h.Frames(1);
			}
			for (int i = 0; i < 2; i++)
			{
				h.Set(i, RIGHT, false);
				h.Set(i, FIRE_1, false);
			}
			// Even against two players at full power the boss survives, and the trial_game window
			// puts 80000 into the hiscores at index 2.
			Assert.Equal("trial_game", h.Window());
			Assert.True(boss.active && !boss.dead);
			Assert.Equal(80000, h.Hiscores().getScore(2));
			h.Frames(400);
			// Without input the window stays through 400 frames in tst1a.s2d; only fire moves on
			// to failed_to_buy.
			Assert.Equal("trial_game", h.Window());
			Assert.Equal("tst1a.s2d", Scene());
			h.Press(0, FIRE_1, 25);
			Assert.Equal("failed_to_buy", h.Window());
		}

		[Fact]
		public void ANewGameAfterABossArrivedKeepsNoStageClearCountdownNorAutoScroll()
		{
			Guide.paidForTest = true;
			Player player = h.StartGame();
			h.StripScene();
			// The boss dies at once, which starts the stage-clear countdown that the new game must
			// not inherit.
			h.Place("submarine.g2d", "null", player.mainGubbe.position.x + 250, 150).energy = 0;
			h.Frames(2);
			// pause, "menu", and "start game" once the fades are over
			h.Press(0, START, 25);
			h.Press(0, DOWN);
			h.Press(0, FIRE_1, 140);
			Assert.Equal("title_screen", h.Window());
			h.Press(0, FIRE_1);
			for (int i = 0; i < 500; i++)
			{
				h.Frames(1);
				// A null window counts as empty text, so frames without a window pass too.
				Assert.DoesNotContain("stage_complete", h.Window() ?? "");
			}
			Assert.Equal(0, h.oscar.backgroundPosition.x);
			Assert.True(GameHarness.Playing(player));
			Assert.Equal("tst1a.s2d", Scene());
		}

		[Fact]
		public void TheSceneViewerShowsAScenesObjectsAsTheyComeIntoRange()
		{
			// OscarSceneTest runs tst1a.s2d on an Engine of its own. At background x 0 no enemy is
			// active, and at x 50 one has come into range.
			OscarSceneTest viewer = new OscarSceneTest("tst1a.s2d");
			Engine engine = new Engine(h.game.adapterCollection, viewer);
			engine.update();
			Assert.Equal(0, CountActive(engine));
			viewer.getBackgroundPosition().x = 50;
			engine.update();
			Assert.Equal(1, CountActive(engine));
		}

		/// <summary>
		/// Counts the active ENEMY slots across all MAX_NUMBER_OF_RUNNING_OBJECTS entries.
		/// </summary>
		static int CountActive(Engine engine)
		{
			int count = 0;
			for (int i = 0; i < RunningGameObjectCollection.MAX_NUMBER_OF_RUNNING_OBJECTS; i++)
				if (engine.gameObjectManager.getRunningObjects(ENEMY).get(i).active)
					count++;
			return count;
		}

		/// <summary>
		/// Records the glyphs a font draws on the row of the boss bar.
		/// </summary>
		class GlyphRecorder : com.alrania.engine.adapters.Image2D
		{
			/// <summary>
			/// Glyph codes drawn on the boss bar's row, y 22, in drawing order.
			/// </summary>
			public System.Collections.Generic.List<int> bar = new System.Collections.Generic.List<int>();
			public void draw(float x, float y, float z, int sourceX, int sourceY, int sourceWidth, int sourceHeight, float r, float g, float b, float a)
			{
				if (y == 22)
					bar.Add(sourceX / sourceWidth + 33);
			}
			public void draw(float x, float y, float pivotX, float pivotY, float rotation, int mirrorX, int mirrorY, float alpha, float scaleX, float scaleY, float z, float r, float g, float b, bool blink) { }
			public void draw(float x, float y, float z, int w, int h, int sourceX, int sourceY, int sourceWidth, int sourceHeight, float r, float g, float b, float a) { }
			public void update() { }
			/// <summary>
			/// 58 glyphs, each 8 pixels wide and high.
			/// </summary>
			public int getWidth() { return 58 * 8; }
			public int getHeight() { return 8; }
		}

		[Fact]
		public void TheBossBarShowsTheBossEnergyInTenthsAndNeverLessThanOne()
		{
			Guide.paidForTest = true;
			Player player = h.StartGame();
			h.StripScene();
			GameObject boss = h.Place("rail_boss.g2d", "null", player.mainGubbe.position.x + 250, 150);
			GlyphRecorder recorder = new GlyphRecorder();
			// The special font's private image is swapped for the recorder, so the bar's glyphs
			// reach it.
			typeof(com.alrania.engine.font.Font).GetField("fontImage", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.SetValue(h.engine.getFontCollection().getFont(Constants.FONT_SPECIAL), recorder);
			int max = boss.energy;
			// Pairs of energy and filled tenths: full gives 10 and half gives 6. Energies below a
			// tenth, max / 10 - 1 and even 1, still show one.
			foreach (var (energy, filled) in new[] { (max, 10), (max / 2, 6), (max / 10 - 1, 1), (1, 1) })
			{
				boss.energy = energy;
				recorder.bar.Clear();
				h.Frames(1);
				// The bar always opens with 75 and closes with 80. Between them, 76 marks a filled
				// tenth and 78 an empty one, ten in all.
				Assert.Equal(75, recorder.bar[0]);
				Assert.Equal(80, recorder.bar[recorder.bar.Count - 1]);
				Assert.Equal(filled, recorder.bar.FindAll(glyph => glyph == 76).Count);
				Assert.Equal(10 - filled, recorder.bar.FindAll(glyph => glyph == 78).Count);
			}
		}
	}
}
