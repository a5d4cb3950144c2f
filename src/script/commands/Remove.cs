/*
 * Command for remove rows: deactivates the running object and returns true, one of only two
 * commands that do.
 */
using com.alrania.engine.script;
using com.alrania.engine.script.util;
using com.alrania.engine.gameobject;

namespace com.alrania.engine.script.commands
{
    public class Remove : ScriptCommand
    {
        public bool doAction(Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
        {
            gameObject.active = false;
            return true;
        }

        public void prepare(Property property, ValueInterface value) { }
    }
}
