/*
 * Integer codes for joint interpolation curves, each used as an index into
 * InterpolationCollection's array.
 */
namespace com.alrania.engine.gameobject.animation {
	public class InterpolationTypeTypes {
		public const int LINEAR = 0;
		public const int OVERSHOOT = 1; 
		public const int OVERSHOOT_MAX = 2;
		public const int EASE_OUT = 3; 
		public const int EASE_IN = 4; 
		public const int EASE_IN_OUT = 5;
	}
}
