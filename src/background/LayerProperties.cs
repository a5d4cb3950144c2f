/*
 * Per-layer drawing settings used by Map.draw: a depth offset and a scroll multiplier.
 */
namespace com.alrania.engine.background
{
	public class LayerProperties
	{
		public  float z;
		public  float positionMultiplicator;
		
	}
}
