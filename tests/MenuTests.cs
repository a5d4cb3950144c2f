/*
 * Drives the title menu through GameHarness with simulated pad presses. It checks which window is
 * open, the song playing, the screen mode and the hiscores loaded from or saved to hr_hiscores.
 * The tests share the Game collection, so xUnit never runs them in parallel. Several delete or
 * overwrite the hiscore file first, so the harness starts from known data.
 */
using com.alrania.engine.games;
using com.alrania.engine.util;
using GameEngine2D.AdapterImpls;
using Microsoft.Xna.Framework.Media;
using Xunit;
using static com.alrania.engine.windowsystem.WindowInputHelper;

namespace GameEngine2D.Tests
{
	[Collection("Game")]
	public class MenuTests
	{
		/// <summary>
		/// Frames waited after a press so a fade finishes before the next input has to reach the
		/// newly opened window.
		/// </summary>
		const int FADE = 25;

		/// <summary>
		/// Reads the stored file into a fresh five-entry list through a new ResourcesImpl, so a
		/// test sees what was written rather than the game's in-memory table.
		/// </summary>
		static HiscoreList Saved()
		{
			HiscoreList list = new HiscoreList(5);
			new ResourcesImpl(null).loadHiscores(list.getList(), "hr_hiscores");
			return list;
		}

		[Fact]
		public void StartsOnThePressStartScreenWithTitleMusicAndDefaultHiscores()
		{
			// With no file the game falls back to its default table, whose first score is 200000
			// and whose fifth tag is drift.
			System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication().DeleteFile("hr_hiscores");
			using GameHarness h = new GameHarness();
			h.Frames(30);
			Assert.Null(h.Window());
			Assert.Equal(0, h.oscar.backgroundPosition.x);
			Assert.Equal("hr_titel", MediaPlayer.Queue.ActiveSong.Name);
			Assert.Equal(200000, h.Hiscores().getScore(0));
			Assert.Equal("drift", h.Hiscores().getTag(4));
		}

		[Fact]
		public void AShortHiscoreFileGivesTheDefaults()
		{
			// A two-entry file is shorter than the five-entry table, and the asserts show it is
			// ignored rather than merged: 999999 never reaches the top.
			HiscoreList two = new HiscoreList(2);
			two.add(999999, "short", 1);
			new ResourcesImpl(null).saveHiscores(two.getList(), "hr_hiscores");
			using GameHarness h = new GameHarness();
			Assert.Equal(200000, h.Hiscores().getScore(0));
			Assert.Equal(1000, h.Hiscores().getScore(4));
		}

		[Fact]
		public void StartShowsTheTitleMenuOverTheScrollingIntroMap()
		{
			using GameHarness h = new GameHarness();
			h.Press(1, START, 10);
			Assert.Equal("title_screen", h.Window());
			float x = h.oscar.backgroundPosition.x;
			h.Frames(5);
			Assert.Equal(x + 10, h.oscar.backgroundPosition.x);
			// the attract mode wraps 32 pixels before the map's end
			h.Frames(1000);
			Assert.True(h.oscar.backgroundPosition.x < h.oscar.mapWidth - h.oscar.screenWidth - 32);
		}

		[Fact]
		public void TheFocusMovesAndWrapsAndFireFiresTheFocusedButton()
		{
			using GameHarness h = new GameHarness();
			h.Press(0, START, FADE);
			h.Press(0, DOWN);
			h.Press(0, FIRE_1, FADE);
			Assert.Equal("hiscore_list", h.Window());
			h.Press(0, FIRE_1, FADE);
			Assert.Equal("title_screen", h.Window());
			// up from the first button wraps to the last, exit
			h.Press(0, UP);
			h.Press(0, UP);
			// Two presses up from the first button wrap past the last one, and fire there opens
			// the trial window.
			h.Press(0, FIRE_1, 2);
			Assert.Equal("trial_game_2", h.Window());
		}

		[Fact]
		public void FullScreenAndWindowedChangeTheScreenRectangle()
		{
			using GameHarness h = new GameHarness();
			h.Press(0, START, FADE);
			h.Press(0, DOWN);
			h.Press(0, DOWN);
			h.Press(0, FIRE_1);
			Assert.True(h.game.fullScreen);
			h.Press(0, DOWN);
			h.Press(0, FIRE_1);
			Assert.False(h.game.fullScreen);
		}

		[Fact]
		public void ExitInTheTrialOffersToBuyWhichFailsThenQuitsAndSavesTheHiscores()
		{
			System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication().DeleteFile("hr_hiscores");
			using GameHarness h = new GameHarness();
			h.Press(0, START, FADE);
			h.Press(0, UP);
			h.Press(0, FIRE_1, FADE);
			Assert.Equal("trial_game_2", h.Window());
			h.Press(0, FIRE_1, FADE);
			Assert.Equal("failed_to_buy", h.Window());
			h.Press(0, FIRE_1, FADE);
			Assert.Equal("title_screen", h.Window());
			h.Press(0, FIRE_1, FADE);
			h.Press(0, DOWN);
			// Press returns true on this fire of the exit button. The quit saves the hiscores, so
			// the deleted file now holds the default table again, with vortex first.
			Assert.True(h.Press(0, FIRE_1));
			Assert.Equal("vortex", Saved().getTag(0));
		}
	}
}
