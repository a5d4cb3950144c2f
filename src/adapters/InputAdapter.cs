/*
 * Exposes one input device's ten button states to the engine, plus a vibration request with a
 * given strength.
 */
namespace com.alrania.engine.adapters {

	public interface InputAdapter {

		bool getLeftButton();
		bool getRightButton();
		bool getUpButton();
		bool getDownButton();
		bool getFireButton1();
		bool getFireButton2();
		bool getFireButton3();
		bool getFireButton4();
		bool getStartButton();
		bool getBackButton();

		void vibrate(float strength);
	}
}
