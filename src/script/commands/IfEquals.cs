/*
 * Command for if_equals rows: reads the property into the scratch value v and, when it differs
 * from the row's value by exact float comparison, asks the ScriptHolder to skip the following
 * block.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine.script.util;
using com.alrania.engine.util;
namespace com.alrania.engine.script.commands
{
    public class IfEquals : ScriptCommand
    {
        /// <summary>
        /// One per command instance, and CommandMapper shares that instance across all scripts, so
        /// v holds only the latest read.
        /// </summary>
        private ValueInterface v = new Value(-1);
        public bool doAction(Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
        {
            // Sets the count stored by a loop row back to 0 before testing.
            scriptHolder.lastLoopTimeInit = 0;
            property.get(v, gameObject, scriptRunner);
            if (v.getFloatValue(gameObject, scriptRunner) != value.getFloatValue(gameObject, scriptRunner))
            {
                scriptHolder.skipNextBlock(scriptRunner);
            }
            return false;
        }

        public void prepare(Property property, ValueInterface value) { }
    }
}
