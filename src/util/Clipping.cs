/*
 * Copyable settings made of an active flag and a padding vector; init copies another instance's
 * values into this one's own V2.
 */
using com.alrania.engine.adapters;

namespace com.alrania.engine.util
{
	public class Clipping
	{
		private bool active;
		private V2 padding;
		
		public Clipping () {
			padding = new V2();
		}
		
		public void init (Clipping clipping) {
			active = clipping.active;
			padding.init(clipping.padding);
		}
	}
}
