/*
 * Builds a Script from its text by translating each line in order through the CommandMapper and
 * appending the result, so line index i becomes program counter i for Script.run.
 */
using System;
using com.alrania.engine.script;

namespace com.alrania.engine.script.parser
{
    public class ScriptParser
    {
        public void parse(CommandMapper mapper, String[] scriptText, Script script)
        {
            for (int i = 0; i < scriptText.Length; i++)
            {
                CommandPropertyValue commandPropertyValue = mapper.translate(scriptText[i]);
                script.add(commandPropertyValue.command, commandPropertyValue.property, commandPropertyValue.value);
            }
        }
    }
}
