/*
 * Plays or stops a loaded sound; play takes a priority and a loop flag.
 */
namespace com.alrania.engine.adapters {

	public interface SoundAdapter {
		void play(int priority, bool loop);
		void stop();
	}
}
