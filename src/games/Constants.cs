namespace com.alrania.engine.games {

	/// <summary>
	/// Names, texts and glyph codes shared by the player code and its HUD.
	/// </summary>
	public class Constants {
		public const int SOUND_VOLUME = 50;

		public const string PICKUPS = "pickups.g2d";
		public const string STAR_PICKUP = "star.g2d";
		public const string STAR_PICKUP_GOLD = "star_gold.g2d";
		public const string HOSTAGE = "hostage.g2d";

		public const string FONT = "font.png";
		/// <summary>
		/// 8 pixel glyphs for the bars and icons.
		/// </summary>
		public const string FONT_SPECIAL = "font0808.png";

		public const string GAME_OVER = "game over";
		public const string P_SCORE = "p ";
		public const string PRESS_START = "press start";
		public const string PLAYER_1 = "player 1";
		public const string PLAYER_2 = "player 2";

		/// <summary>
		/// First glyph of an 8 glyph bar run each; 75 to 80 are the boss bar's and 81 to 84 the
		/// HUD icons'.
		/// </summary>
		public const int SHIELD_CHAR = 59;
		public const int FIRE_CHAR = 67;

		public const int MODE_NORMAL = 0;
	}
}
