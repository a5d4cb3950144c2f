using com.alrania.engine.util;

namespace com.alrania.engine.adapters {

	/// <summary>
	/// File, parsing, sound, hiscore and store access for the engine. wasParseError reports whether
	/// an earlier parse call failed.
	/// </summary>
	public interface Resources {

		Stream startStream(string filename);
		string[][] loadTextDataFileAsString(string filename);
		string getPropertyFilename(string filename);
		int parseIntFromString(string value);
		float parseFloatFromString(string value);
		string getAnimationFilename(string value);
		string[] loadScript(string filename);
		bool wasParseError();
		SoundAdapter loadSound(string filename);
		SoundAdapter loadMusic(string filename);
		string getUsername(int userNumber);
		/// <summary>
		/// index is a player slot, not a PlayerIndex.
		/// </summary>
		bool buyGame(int index);
		bool isTrialGame();

		bool saveHiscores(HiscoreEntry[] entries, string filename);
		bool loadHiscores(HiscoreEntry[] entries, string filename);
		void changeScreenSize(bool fullScreen);
	}
}
