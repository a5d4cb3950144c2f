/*
 * Command for set rows: delegates to Property.set with the row's value and the running object, and
 * always returns false.
 */
using com.alrania.engine.script.util;
using com.alrania.engine.gameobject;

namespace com.alrania.engine.script.commands
{
    public class Set : ScriptCommand
    {
        public bool doAction(Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
        {
            property.set(value, gameObject, scriptRunner);
            return false;
        }

        public void prepare(Property property, ValueInterface value) { }
    }
}
