/*
 * Command for mul rows: delegates to Property.mul with the row's value and the running object, and
 * always returns false.
 */
using com.alrania.engine.script.util;
using com.alrania.engine.gameobject;

namespace com.alrania.engine.script.commands
{
    public class Multiplicate : ScriptCommand
    {
        public bool doAction(Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
        {
            property.mul(value, gameObject, scriptRunner);
            return false;
        }

        public void prepare(Property property, ValueInterface value) { }
    }
}
