/*
 * Script value that reads as a float, int or bool for a given game object and script runner, and
 * whose setters each take a plain value of one type.
 */
using com.alrania.engine.gameobject;

namespace com.alrania.engine.script.util {

	public interface ValueInterface {

		float getFloatValue(GameObject gameObject, ScriptRunner scriptRunner);
		int getIntValue(GameObject gameObject, ScriptRunner scriptRunner);
		bool isBooleanValue(GameObject gameObject, ScriptRunner scriptRunner);
		void setFloatValue(float floatValue);
		void setIntValue(int intValue);
		void setBooleanValue(bool booleanValue);
	}
}
