/*
 * Carries one parsed row's command, target property and operand value together.
 */
using com.alrania.engine.script.util;

namespace com.alrania.engine.script
{
    public class CommandPropertyValue
    {
        public ScriptCommand command;
        public Property property;
        public ValueInterface value;
    }
}
