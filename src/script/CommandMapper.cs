/*
 * Translates one text row of a script into a command, a target property and an operand value.
 * translate finds the command by substring match against a fixed table, parses the operand from
 * the row's last word, builds the property from the second word, and finally lets the command
 * prepare itself. The table holds one instance per command, created once, so every row of every
 * script using that command shares the instance and any state it keeps.
 */
using System;
using com.alrania.engine.adapters;
using com.alrania.engine.audio;
using com.alrania.engine.script.commands;
using com.alrania.engine.script.util;
using com.alrania.engine.windowsystem;
using com.alrania.engine.script;

namespace com.alrania.engine.script
{
    public class CommandMapper
    {
        private Resources resources;

        /// <summary>
        /// Order matters because matching uses contains: add_random sits before add, so a row
        /// naming add_random is not taken as add.
        /// </summary>
        public StringCommand[] scriptCommands = new StringCommand[14];

        public CommandMapper(Resources resources, SoundEffectCollection sounds, WindowCollection windowCollection)
        {
            this.resources = resources;

            int index = 0;
            scriptCommands[index++] = new StringCommand("add_random", new AddRandom());
            scriptCommands[index++] = new StringCommand("set", new Set());
            scriptCommands[index++] = new StringCommand("add", new Add());
            scriptCommands[index++] = new StringCommand("frame", new Frame());
            scriptCommands[index++] = new StringCommand("loop", new Loop());
            scriptCommands[index++] = new StringCommand("{", new BlockStart());
            scriptCommands[index++] = new StringCommand("}", new BlockEnd());
            scriptCommands[index++] = new StringCommand("remove", new Remove());
            scriptCommands[index++] = new StringCommand("if_equals", new IfEquals());
            scriptCommands[index++] = new StringCommand("if_greater", new IfGreater());
            scriptCommands[index++] = new StringCommand("if_less", new IfLess());
            scriptCommands[index++] = new StringCommand("mul", new Multiplicate());
            scriptCommands[index++] = new StringCommand("play_sound", new PlaySound(sounds));
            scriptCommands[index++] = new StringCommand("show_window", new ShowWindow(windowCollection));
        }

        public CommandPropertyValue translate(String row)
        {
            CommandPropertyValue commandPropertyValue = new CommandPropertyValue();

            // The value is built before the property because getProperty attaches it to the
            // property it returns.
            commandPropertyValue.command = getCommand(row);
            commandPropertyValue.value = getValue(row);
            commandPropertyValue.property = getProperty(row, commandPropertyValue.value);
            // When no command name occurs in the row, command is null and this call throws a
            // NullReferenceException.
            commandPropertyValue.command.prepare(commandPropertyValue.property, commandPropertyValue.value);

            return commandPropertyValue;
        }

        /// <summary>
        /// If the row's tail from its last space parses as a float with no parse error, that number
        /// becomes a constant, so set speed 4 gives 4. Otherwise a three-word row, such as set
        /// speed direction, wraps its third word as a ValueAsProperty. Any other shape, such as a
        /// bare frame with no space, gives -1.
        /// </summary>
        private ValueInterface getValue(String row)
        {
            int index = StaticHolder.StringFunctions.getLastIndexOf(" ", row);
            if (index != -1)
            {
                String valueText = StaticHolder.StringFunctions.getSubstring(index, row);
                float f = resources.parseFloatFromString(valueText);
                if (!resources.wasParseError())
                {
                    return new Value(f);
                }
            }
            String propertyName = row;
            if (StaticHolder.StringFunctions.split(propertyName, " ").Length != 3)
            {
                return new Value(-1);
            }
            propertyName = StaticHolder.StringFunctions.split(propertyName, " ")[2];
            ValueAsProperty valueAsProperty = new ValueAsProperty(new Property(propertyName, new Value(0)));
            return valueAsProperty;
        }

        /// <summary>
        /// For a three-word row, the property takes the first name in Property.properties that
        /// occurs in the second word, using that known name rather than the word itself. A two-word
        /// row such as play_sound shot builds a property from its second word and drops the value.
        /// Anything else gives an empty name with a null value.
        /// </summary>
        private Property getProperty(String row, ValueInterface value)
        {
            String propertyName;
            String[] rows = StaticHolder.StringFunctions.split(row, " ");
            for (int i = 0; i < Property.properties.Length; i++)
            {
                if (StaticHolder.StringFunctions.contains(row, Property.properties[i]) && rows.Length == 3)
                {
                    propertyName = StaticHolder.StringFunctions.split(row, " ")[1];
                    if (StaticHolder.StringFunctions.contains(propertyName, Property.properties[i]))
                    {
                        return new Property(Property.properties[i], value);
                    }
                }
            }
            if (rows.Length == 2)
            {
                return new Property(rows[1]);
            }
            return new Property("", null);
        }

        /// <summary>
        /// Returns the first table entry whose name occurs anywhere in the row, or null when none
        /// does.
        /// </summary>
        private ScriptCommand getCommand(String row)
        {
            for (int i = 0; i < scriptCommands.Length; i++)
            {
                if (StaticHolder.StringFunctions.contains(row, scriptCommands[i].commandName))
                {
                    return scriptCommands[i].command;
                }
            }
            return null;
        }
    }
}
