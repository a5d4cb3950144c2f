/*
 * Caches sound-effect adapters by filename, loading each one through resources the first time it
 * is requested and returning the same adapter afterwards.
 */
using System;
using com.alrania.engine.adapters;


namespace com.alrania.engine.audio
{
	public class SoundEffectCollection
	{
		private Resources resources;
		
		private SoundAdapter[] soundEffects;
		private string[] soundEffectNames;
		private int index = 0;
		
		public SoundEffectCollection (int capacity, Resources resources)
		{
			soundEffects = new SoundAdapter[capacity];
			soundEffectNames = new string[capacity];
			this.resources = resources;
		}
		
	
		/// <summary>
		/// At most capacity distinct names fit, and lookups use exact, case-sensitive string
		/// equality.
		/// </summary>
		public SoundAdapter get(string filename)
		{
			for (int i = 0; i < index; i++)
			{
				if (filename.Equals(soundEffectNames[i]))
				{
					return soundEffects[i];
				}
			}
			soundEffects[index] = resources.loadSound(filename);
			soundEffectNames[index] = filename;
			index++;
			return soundEffects[index - 1];
		}
	}
}
