/*
 * Command for frame rows: does nothing but return true, which Script.run hands back; remove is the
 * only other command that returns true.
 */
using com.alrania.engine.script.util;
using com.alrania.engine.gameobject;

namespace com.alrania.engine.script.commands
{
    public class Frame : ScriptCommand
    {
        public bool doAction(Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
        {
            return true;
        }

        public void prepare(Property property, ValueInterface value) { }
    }
}
