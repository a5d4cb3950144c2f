/*
 * Contract for a window element that draws at a position with alpha and holds size, background,
 * focus, visibility and centering flags, and may have child components.
 */
using com.alrania.engine.util;

namespace com.alrania.engine.windowsystem {

	public interface WindowComponent {

		void draw(int x, int y, float alpha);
		void setPosition(int x, int y);
		void setSize(int w, int h);
		void setBackground(WindowBackground background);
		void setVisible(bool visible);
		void setFocus(bool focus);
		void update();
		V2 getPosition();
		V2 getSize();
		bool isCenteredX();
		bool isCenteredY();
		void setCenteredX(bool c);
		void setCenteredY(bool c);

		/// <summary>
		/// Receives both players' input helpers in one call and returns a bool to its caller.
		/// </summary>
		bool checkForInputAction(WindowInputHelper input0, WindowInputHelper input1);
		WindowComponent[] getChildren();
		void reset();

		bool isVisible();
	}
}
