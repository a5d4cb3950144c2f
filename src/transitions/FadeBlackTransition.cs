/*
 * Fades a full-screen image in over a set number of frames, tells the listener at the peak, and
 * then fades it back out over the same number of frames. TransitionManager starts it with
 * transitionIn, calls update once per frame until it returns true, and draws it in between.
 */
using com.alrania.engine.adapters;

namespace com.alrania.engine.transitions
{
	public class FadeBlackTransition : Transition
	{
		private const int IN = 0;
		private const int OUT = 1;
		
		private int mode;
		
		private Image2D image;
		
		private float scaleX;
		private float scaleY;
		
		private float alpha;
		private float alphaAdder;

		private TransitionListener listener;
		private int initTime;
		private int time;
		
		public FadeBlackTransition (Image2D image, int screenWidth, int screenHeight) {
			this.image = image;
			
			// Scale factors stretch the image to cover the screen size given at construction.
			scaleX = screenWidth / image.getWidth();
			scaleY = screenHeight / image.getHeight();
		}

		public void transitionIn(int time, TransitionListener listener)
		{
			alpha = 0;
			this.listener = listener;
			this.time = time;
			this.initTime = time;
			// Alpha climbs by 1/time each update, so it reaches 1 exactly when time counts down to
			// 0.
			alphaAdder = 1.0f / time;
			
			mode = IN;
		}

		public void transitionOut()
		{
			time = initTime;
			// Reverses the ramp over the original frame count. Example with time 4: alpha runs
			// 0.25, 0.5, 0.75 and 1, the listener fires, then alpha runs 0.75, 0.5, 0.25 and 0,
			// and the eighth update returns true.
			alphaAdder = -1.0f / initTime;
			mode = OUT;
		}

		public bool update(Engine engine)
		{
			alpha += alphaAdder;
			
			time --;
			
			// Reaching 0 in the in phase triggers the listener and restarts the count for the out
			// phase; reaching 0 in the out phase signals completion.
			if (time == 0) {
				if (mode == IN) {
					listener.transitionInDone(this, engine);
					transitionOut();
				} else {
					return true;
				}
			}
			
			return false;
		}

		public void draw()
		{
			image.draw(0, 0, -image.getWidth() / 2, -image.getHeight() / 2, 0, 1, 1, alpha, scaleX, scaleY, 5, 0, 0, 0, false);
		}
	}
}
