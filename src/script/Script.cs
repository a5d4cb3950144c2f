/*
 * Holds a parsed script as three parallel arrays with one slot per row, where a slot index is the
 * program counter. add appends rows in parse order, and run executes the single row at the given
 * counter and returns that command's result. A counter at or past the last added row returns true
 * without running anything.
 */
using com.alrania.engine.script.util;
using com.alrania.engine.gameobject;

namespace com.alrania.engine.script
{
    public class Script
    {
        private const int MAX_NUM_COMMANDS = 200;
        public ScriptCommand[] commands;
        public Property[] properties;
        public ValueInterface[] values;
        private int currentMaxCounter;

        public Script()
        {
            commands = new ScriptCommand[MAX_NUM_COMMANDS];
            properties = new Property[MAX_NUM_COMMANDS];
            values = new ValueInterface[MAX_NUM_COMMANDS];
        }

        public void add(ScriptCommand command, Property property, ValueInterface value)
        {
            // More than 200 rows overflow the arrays with an IndexOutOfRangeException.
            commands[currentMaxCounter] = command;
            properties[currentMaxCounter] = property;
            values[currentMaxCounter] = value;
            currentMaxCounter++;
        }

        public bool run(int pc, ScriptRunner scriptRunner, GameObject gameObject, ScriptHolder scriptHolder)
        {
            if (pc >= currentMaxCounter) return true;
            return commands[pc].doAction(properties[pc], values[pc], gameObject, scriptRunner, scriptHolder);
        }
    }
}
