/*
 * Script command: prepare gets the property and value, and doAction applies them to a game object
 * and returns a bool.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine.script.util;

namespace com.alrania.engine.script {

	public interface ScriptCommand {

		bool doAction(Property property, ValueInterface value,
			GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder);

		void prepare(Property property, ValueInterface value);
	}
}
