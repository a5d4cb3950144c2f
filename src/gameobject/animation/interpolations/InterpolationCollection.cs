/*
 * Maps each InterpolationTypeTypes code to one curve instance built in the constructor.
 * interpolation indexes the array directly, so every call with the same code returns the same
 * instance. A code outside 0 to 5 throws an IndexOutOfRangeException.
 */
namespace com.alrania.engine.gameobject.animation.interpolations
{
	public class InterpolationCollection {
	
		private InterpolationType [] interpolations = new InterpolationType [6];
				
		public InterpolationCollection () {
			interpolations [InterpolationTypeTypes.LINEAR] = new LinearInterpolation();
			interpolations [InterpolationTypeTypes.OVERSHOOT] = new OvershootInterpolation();
			interpolations [InterpolationTypeTypes.OVERSHOOT_MAX] = new MaximumOvershootInterpolation();
			interpolations [InterpolationTypeTypes.EASE_OUT] = new EaseOutInterpolation();
			interpolations [InterpolationTypeTypes.EASE_IN] = new EaseInInterpolation();
			interpolations [InterpolationTypeTypes.EASE_IN_OUT] = new EaseInOutInterpolation();
		}
		
		public InterpolationType interpolation (int interpolation) {
			return interpolations[interpolation];
		}
	}
}
