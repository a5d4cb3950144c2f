/*
 * Holds one float and exposes it as float, int or boolean. The game object and runner arguments
 * are ignored, so it is a constant unless a setter changes it.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine.script;

namespace com.alrania.engine.script.util
{
	public class Value : ValueInterface
	{
		private float floatValue;
		
		public Value(float value) {
			floatValue = value;
		}
		public float getFloatValue(GameObject gameObject, ScriptRunner scriptRunner)
		{
			return floatValue;
		}

		public void setFloatValue(float floatValue)
		{
			this.floatValue = floatValue;
		}

		public int getIntValue(GameObject gameObject, ScriptRunner scriptRunner)
		{
			// The cast truncates toward zero: 3.7 gives 3 and -3.7 gives -3.
			return (int) floatValue;
		}

		public void setIntValue(int intValue)
		{
			this.floatValue = intValue;
		}

		public bool isBooleanValue(GameObject gameObject, ScriptRunner scriptRunner)
		{
			// Any non-zero value is true, including negatives such as -1.
			return floatValue != 0;
		}

		public void setBooleanValue(bool booleanValue)
		{
			this.floatValue = booleanValue ? 1 : 0;
		}
	}
}
