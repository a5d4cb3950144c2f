/*
 * Pairs a command name with the ScriptCommand object it refers to.
 */
namespace com.alrania.engine.script
{
	public class StringCommand
	{
		public string commandName;
		public ScriptCommand command;
		
		public StringCommand (string name, ScriptCommand command)
		{
			commandName = name;
			this.command = command;
		}
	}
}
