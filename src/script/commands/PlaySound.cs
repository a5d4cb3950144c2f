/*
 * Command for play_sound rows, using the property's text as the sound name. prepare runs once for
 * each row while the script is parsed and fetches that sound, discarding the result. doAction
 * fetches it again and plays it with fixed arguments.
 */
using com.alrania.engine.script.util;
using com.alrania.engine.gameobject;
using com.alrania.engine.audio;
using com.alrania.engine.adapters;

namespace com.alrania.engine.script.commands
{
    public class PlaySound : ScriptCommand
    {
        private SoundEffectCollection sounds;


        public PlaySound(SoundEffectCollection sounds)
        {
            this.sounds = sounds;
        }
        public bool doAction(Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
        {
            sounds.get(property.getText()).play(50, false);
            return false;
        }

        public void prepare(Property property, ValueInterface value)
        {
            sounds.get(property.getText());
        }
    }
}
