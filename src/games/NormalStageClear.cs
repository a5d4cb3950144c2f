/*
 * On stage clear, shows the window that matches the star count from 0 to 3, and on stage ONE_D
 * also shows a window chosen by whether all 6 gold stars were collected.
 */
namespace com.alrania.engine.games
{
	public class NormalStageClear : StageClearListener
	{
		public void action(Oscar oscar, Engine engine)
		{
			// A star count outside 0 to 3 shows no star window.
			if (oscar.numberOfStars == 0)
				engine.windowCollection.showWindow("stage_complete_0_stars", true);
			if (oscar.numberOfStars == 1)
				engine.windowCollection.showWindow("stage_complete_1_stars", true);
			if (oscar.numberOfStars == 2)
				engine.windowCollection.showWindow("stage_complete_2_stars", true);
			if (oscar.numberOfStars == 3)
				engine.windowCollection.showWindow("stage_complete_3_stars", true);
			
			if (oscar.stage == Oscar.STAGE_ONE_D)
			{
				// Only exactly 6 counts as all gold; any other count picks the other window.
				if (oscar.numberOfGoldStars == 6)
					engine.windowCollection.showWindow("stage_complete_all_gold_stars", true);
				else
					engine.windowCollection.showWindow("stage_complete_not_all_gold_stars", true);
			}
			
			oscar.stageTransitionCounter = Oscar.STAGE_TRANSITION_COUNTER_MAXC;
			engine.musicCollection.play(oscar.musicGain, false);
		}
	}
}
