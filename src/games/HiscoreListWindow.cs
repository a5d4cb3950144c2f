/*
 * Shows the hiscore list as a window with one back button that returns to the title screen on OK.
 * Each draw lays out a rank, a dot-padded name and a right-aligned score per row, and update
 * pulses the two colours that mark rows flagged for player one or two. Visibility, focus and input
 * all pass through to the back button.
 */
using com.alrania.engine.font;
using com.alrania.engine.windowsystem;
using com.alrania.engine.util;

namespace com.alrania.engine.games
{
	public class HiscoreListWindow : WindowComponent, WindowActionListener
	{
		/// <summary>
		/// Reused text buffers for the score and the rank; both are reset before each row is
		/// written, so no characters carry over from the previous row.
		/// </summary>
		private CharacterIntArray score = new CharacterIntArray(10);
		private CharacterIntArray place = new CharacterIntArray(5);
		private HiscoreList list;
		private EngineColor player0color = new EngineColor();
		private EngineColor player1color = new EngineColor();
		private Font font;
		private bool visible = false;
		private EngineColor color;
		private WindowButton backButton;
		private Engine engine;
		private int shadowOffset;
		/// <summary>
		/// Step added to both pulsing colour channels on each update; its sign flips at the red
		/// channel's bounds.
		/// </summary>
		private float dir = 0.02f;
	
		public HiscoreListWindow (HiscoreList list, Font font, Engine engine) {
			this.list = list;
			this.font = font;
			this.engine = engine;
			backButton = new WindowButton("back", this, font, "WINDOW:title_screen","");
			backButton.setSize(32, 8);
			backButton.setCenteredX(true);
		}
		
		public void draw(int x, int y, float alpha) {
			if (!visible)
				return;

			backButton.draw(176, 170, alpha);

			// The passed coordinates are replaced by a fixed layout: rows start at (73, 48) and
			// advance 16 pixels.
			x = 73; y = 48;
			for (int i=0;i<list.size();i++) {
				string name = list.getTag(i);
				place.reset();
				place.add(i+1);
				place.add(".");
				score.reset();
				score.add(list.getScore(i));
				// Rows flagged for a player get the pulsing colour and a deeper shadow of 3; all
				// other rows are black with a shadow of 1.
				if (list.getSelectedProperty(i) == HiscoreList.PLAYER_1) {
					color = player0color;
					shadowOffset = 3;
				} else if (list.getSelectedProperty(i) == HiscoreList.PLAYER_2) {
					color = player1color;
					shadowOffset = 3;
				} else { 
					color = Font.BLACK; 
					shadowOffset = 1; 
				}
				
				this.font.drawText(x, y, place, shadowOffset, color, Font.WHITE, alpha);
				this.font.drawText(x+30, y, name, shadowOffset, color, Font.WHITE, alpha);
				// Pads names shorter than 15 characters with dots at 8-pixel steps: a 4-letter
				// name gets 11 dots, from x+62 through x+142, and a name of 15 or more characters
				// gets none.
				for (int j=name.Length;j<15;j++) {
					this.font.drawCharacter(x+30+j*8, y, '.', shadowOffset, color, Font.WHITE, alpha);
				}
				// The score is right-anchored at x+206, which is 279 for the fixed x of 73.
				this.font.drawAnchoredText(x+30+128+48, y, score, shadowOffset, color, Font.WHITE, alpha, Font.RIGHT);
				y += 16;
			}
		}
		
		public void setPosition(int x, int y) {
		}

		public void setSize(int w, int h) {
		}

		public void setBackground(WindowBackground background) {
		}
		
		public void setVisible(bool visible) {
			this.visible = visible;
			backButton.setVisible(visible);
			setFocus(visible);
		}
	
		public void setFocus(bool focus) {
			backButton.setFocus(focus);
		}
	
		public void update() {
			player1color.r+=dir;
			player0color.b+=dir;
			// Only red is tested, so blue moves by the same step and turns at the same moments; at
			// 0.02 per call, a pass between 0.0 and 0.7 takes about 35 updates.
			if (player1color.r >= 0.7f || player1color.r <= 0.0f)
				dir *= -1f;

			backButton.update();
		}

		public V2 getPosition() {
			return null;
		}

		public V2 getSize() {
			return null;
		}
		
		public bool isCenteredX() {
			return false;
		}
		
		public bool isCenteredY() {
			return false;
		}
		
		public void setCenteredX(bool c) {
		}
		
		public void setCenteredY(bool c) {
		}
		
		public bool checkForInputAction(WindowInputHelper input0, WindowInputHelper input1) {
			return backButton.checkForInputAction(input0, input1);
		}

		public WindowComponent[] getChildren() {
			return null;
		}
	
		public void reset() {
		}

		public bool isVisible() {
			return visible;
		}

		public void gotFocused(WindowComponent component) {
		}

		public void gotPressed(WindowButton component, int button, int controllerIndex) {
			if (button == WindowInputHelper.OK)
				engine.windowCollection.showWindow("title_screen",true);
		}
		
		public void actionFired(string action, string parameter, int controllerIndex) {
		}
	}
}
