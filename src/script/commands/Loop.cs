/*
 * Command for loop rows: stores the row's value as an integer in the ScriptHolder's
 * lastLoopTimeInit, which the three if commands later set back to 0.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine.script.util;
namespace com.alrania.engine.script.commands
{
    public class Loop : ScriptCommand
    {
        public bool doAction(Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
        {
            scriptHolder.lastLoopTimeInit = value.getIntValue(gameObject, scriptRunner);
            return false;
        }

        public void prepare(Property property, ValueInterface value) { }
    }
}
