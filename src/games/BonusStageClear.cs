/*
 * A stage-clear action that sets the bonus transition counter to its maximum and starts music with
 * the game's music gain.
 */
namespace com.alrania.engine.games {

    public class BonusStageClear : StageClearListener {

        public void action(Oscar oscar, Engine engine) {
            oscar.stageTransitionCounter = Oscar.STAGE_BONUS_TRANSITION_COUNTER_MAXC;
            engine.musicCollection.play(oscar.musicGain, false);
        }

    }

}
