/*
 * Tracks playback of one animation: which animation, the current keyframe, the tick and the
 * playback type. update advances the tick against the keyframes' start times, plays keyframe
 * sounds and reports when a ONCE_REMOVE animation has ended. The setters switch animations and
 * ignore a request for the animation already running, so they can be called every tick.
 */
namespace com.alrania.engine.gameobject.animation
{
	public class AnimationRunnerVariables
	{
		
		public const int LOOP = 0;
		public const int ONCE_STAND = 1;
		public const int ONCE_REMOVE = 2;
		public const int FRAME_START = 0;
		/// <summary>
		/// Sentinel that setAnimationStartOrAtEnd stores in frame and time. update turns it into
		/// the last tick of the final segment.
		/// </summary>
		public const int FRAME_MAX = 9999;

		public int animation;
		public int frame;
		public int time;
		/// <summary>
		/// Playback type override, where -1 means the type passed to update is used.
		/// </summary>
		public int type;

		public void clear ()
		{
			this.animation = 0;
			this.frame = 0;
			this.time = -1;
			this.type = -1;
		}

		/// <summary>
		/// frames[k].time is the tick where keyframe k begins, and the last entry only marks the
		/// end. With times 0, 10 and 20 under LOOP, frame becomes 1 at tick 11, and reaching the
		/// end at tick 21 restarts at frame 0.
		/// </summary>
		public bool update (AnimationFrame[] frames, int type)
		{
			// A single frame only counts its time, for its emitters and animated images.
			if (frames.Length == 1) {
				time++;
				return false;
			}

			if (frame == FRAME_MAX) {
				frame = frames.Length - 2;
				time = frames [frame + 1].time;

			}

			// time is -1 right after a switch, so the first keyframe's sound plays on the second
			// update.
			if (time == 0)
				frames [frame].playSound ();
	
			time++;

			if (time == frames[frame + 1].time + 1) {
				frame++;

				int soundFrame = frame;
				
				if (frame == frames.Length - 1) {		
					int typeToUse = this.type;
					if (typeToUse == -1)
						typeToUse = type;
					if (typeToUse == LOOP) {
						frame = 0;
						time = 0;				
					} else if (typeToUse == ONCE_STAND) {
						// Stepping both back keeps the animation on its final segment, and the
						// same test fires again next tick, so, as with ONCE_REMOVE, the end
						// marker's sound is not played.
						frame--;
						time--;	
						return false;
					} else if (typeToUse == ONCE_REMOVE) {
						return true;		
					} 
				}
				frames [soundFrame].playSound ();
			}

		

			return false;
		}

		public void setAnimationKeepFrame (int i, int type, int ifAnimation)
		{					
			if (this.animation == i)
				return;
			this.type = type;
			// When the current animation is ifAnimation, only the index changes, and frame and
			// time carry over.
			if (this.animation == ifAnimation) {
				this.animation = i;
				return;
			}	
			this.animation = i;
			this.frame = 0;
			this.time = -1;
		}

		public void setAnimationStartOrAtEnd (int i, int type, int atEndIfAnimation)
		{
			if (this.animation == i)
				return;
			this.type = type;
			if (this.animation == atEndIfAnimation) {
				this.animation = i;
				this.frame = FRAME_MAX;
				this.time = FRAME_MAX;
				return;
			}
			this.animation = i;
			this.frame = 0;
			this.time = -1;
		}

		public void setAnimation (int i, int type)
		{
			if (this.animation == i)
				return;

			this.type = type;
			this.animation = i;
			this.frame = 0;
			this.time = -1;
		}

		public void setAnimation (int i)
		{
			if (this.animation == i)
				return;
		
			this.animation = i;
			this.frame = 0;
			this.time = -1;
		}

		public void setAnimation (int animation, int type, int unlessAnimation)
		{
			if (this.animation == animation || this.animation == unlessAnimation)
				return;

			this.animation = animation;
			this.frame = 0;
			this.time = -1;
		}
	}

}
