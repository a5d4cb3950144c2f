/*
 * Command for } rows: tells the ScriptHolder a block has ended and returns false; it ignores its
 * property and value.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine.script.util;

namespace com.alrania.engine.script.commands
{
    public class BlockEnd : ScriptCommand
    {
        public bool doAction(Property property, ValueInterface value, GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
        {
            scriptHolder.blockEnd();
            return false;
        }

        public void prepare(Property property, ValueInterface value) { }
    }
}
