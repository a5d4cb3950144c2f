/*
 * Single action hook that receives an Oscar instance and the engine.
 */
namespace com.alrania.engine.games {

	public interface StageClearListener {
		void action(Oscar oscar, Engine engine);
	}
}
