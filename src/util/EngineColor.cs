/*
 * Colour made of three float channels: red, green and blue.
 */
namespace com.alrania.engine.util
{
	public class EngineColor
	{
		public float r;
		public float g;
		public float b;
	}
}
