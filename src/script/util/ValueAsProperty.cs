using com.alrania.engine.gameobject;

namespace com.alrania.engine.script.util
{
	/// <summary>
	/// Exposes a Property as a read-only ValueInterface by calling Property.get into a scratch
	/// Value on every read. The result always reflects the object's current state, and every setter
	/// does nothing.
	/// </summary>
	public class ValueAsProperty : ValueInterface
	{
		private Property property;
		/// <summary>
		/// Scratch target reused by every read. A property code that Property.get has no branch for
		/// leaves it unchanged, so such reads return the initial -1.
		/// </summary>
		private Value v = new Value(-1);
		
		public ValueAsProperty(Property property) {
			this.property = property;
		}
		
		public float getFloatValue(GameObject gameObject, ScriptRunner scriptRunner)
		{
			property.get(v, gameObject, scriptRunner);
			return v.getFloatValue(gameObject, scriptRunner);
		}

		public void setFloatValue(float floatValue)
		{
		}

		public int getIntValue(GameObject gameObject, ScriptRunner scriptRunner)
		{
			property.get(v, gameObject, scriptRunner);
			return v.getIntValue(gameObject, scriptRunner);
		}

		public void setIntValue(int intValue)
		{
		}

		public bool isBooleanValue(GameObject gameObject, ScriptRunner scriptRunner) {
			property.get(v, gameObject, scriptRunner);
			return v.isBooleanValue(gameObject, scriptRunner);
		}

		public void setBooleanValue(bool booleanValue)
		{
		}
	}
}
