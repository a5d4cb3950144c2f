/*
 * Receives window events: a component gaining focus, a button press, and named actions with a
 * controller index.
 */
namespace com.alrania.engine.windowsystem {
	public interface WindowActionListener {

		void gotFocused(WindowComponent component);
		void gotPressed(WindowButton component, int button, int controllerIndex);
		void actionFired(string action, string parameter, int controllerIndex);
	}
}
