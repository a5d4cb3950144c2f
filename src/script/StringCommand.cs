namespace com.alrania.engine.script
{
	/// <summary>
	/// Pairs a command name with its ScriptCommand.
	/// </summary>
	public class StringCommand
	{
		public string commmandName;
		public ScriptCommand command;
		
		public StringCommand (string name, ScriptCommand command)
		{
			commmandName = name;
			this.command = command;
		}
	}
}
