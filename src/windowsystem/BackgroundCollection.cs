using System;
using com.alrania.engine.gameobject;
using com.alrania.engine.adapters;

namespace com.alrania.engine.windowsystem
{
	/**
	* Sisältää ikkunoiden takuskuvat. Palauttaa ikkunaan sopivan taustakuvan.
	*/
	public class BackgroundCollection
	{
		/// <summary>
		/// Parallel arrays: the background at each index was created from the file name at the same
		/// index.
		/// </summary>
		private WindowBackground[] backgrounds;
		private string[] backgroundsNames;
		
		/// <summary>
		/// Number of slots filled so far; lookups scan only these.
		/// </summary>
		private int index;
		
		public BackgroundCollection(int capacity) {
			backgrounds = new WindowBackground[capacity];
			backgroundsNames = new string[capacity];
		}
		
		/// <summary>
		/// Returns the cached background when the file name has been seen before, so alpha only
		/// matters on the first request for that name.
		/// </summary>
		public WindowBackground get(string filename, ImageCollection imageCollection, float alpha) {
			for (int a = 0; a < index; a ++) {
				if (filename.Equals(backgroundsNames[a])) {
					return backgrounds[a];
				}
			}
			
			// File names containing _9p, for example frame_9p, become nine-patch backgrounds; all
			// others become plain image backgrounds.
			if (StaticHolder.StringFunctions.contains(filename, "_9p")) {
				backgrounds[index] = new NinePatchBackground(imageCollection.getImage(filename), filename, alpha);
			} else {
				backgrounds[index] = new ImageBackground(imageCollection.getImage(filename), filename, alpha);
			}
			
			backgroundsNames[index] = filename;
			index ++;
			
			return backgrounds[index - 1];
		}
	}
}
