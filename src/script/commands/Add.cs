/*
 * Command for add rows: delegates to Property.add with the row's value and the running object,
 * then returns false, which Script.run passes back unchanged.
 */
using com.alrania.engine.script.util;
using com.alrania.engine.gameobject;

namespace com.alrania.engine.script.commands
{
    public class Add : ScriptCommand
    {
        public bool doAction(Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
        {
            property.add(value, gameObject, scriptRunner);
            return false;
        }

        public void prepare(Property property, ValueInterface value) { }
    }
}
