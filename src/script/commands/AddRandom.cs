/*
 * Command for add_random rows: delegates to Property.addRandom with the row's value and the
 * running object, and always returns false.
 */
using com.alrania.engine.script.util;
using com.alrania.engine.gameobject;

namespace com.alrania.engine.script.commands
{
    public class AddRandom : ScriptCommand
    {
        public bool doAction(Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
        {
            property.addRandom(value, gameObject, scriptRunner);
            return false;
        }

        public void prepare(Property property, ValueInterface value) { }
    }
}
