/*
 * Caches music adapters by filename and tracks the current one, so play stops the old track before
 * starting another.
 */
using System;
using com.alrania.engine.adapters;

namespace com.alrania.engine.audio
{
	public class MusicCollection
	{
		private SoundAdapter currentPlaying = null;
		
		private SoundAdapter[] music;
		private string[] musicnames;
		private int index = 0;
		
		private Resources resources;
		
		public MusicCollection (int capacity, Resources resources)
		{
			music = new SoundAdapter[capacity];
			musicnames = new string[capacity];
			this.resources = resources;
		}
		
		/// <summary>
		/// Loads a track on its first request and returns the cached adapter for repeats. capacity
		/// limits how many distinct names fit.
		/// </summary>
		public SoundAdapter get(string filename)
		{
			for (int i = 0; i < index; i++)
			{
				if (filename.Equals(musicnames[i]))
				{
					return music[i];
				}
			}
			music[index] = resources.loadMusic(filename);
			musicnames[index] = filename;
			index++;
			return music[index - 1];
		}
		
		public void closeAll()
		{
			for (int i = 0; i < index; i++)
			{
				music[i].stop();
			}
		}
		
		public void stop()
		{
			if (currentPlaying != null)
			{
				currentPlaying.stop();
				currentPlaying = null;
			}
		}
		
		/// <summary>
		/// Only plays tracks already loaded through get. An unknown name does nothing and leaves
		/// the current track playing.
		/// </summary>
		public void play(string filename, bool loop)
		{
			for (int i = 0; i < index; i++)
			{
				if (filename.Equals(musicnames[i]))
				{
					stop();
					currentPlaying = music[i];
					currentPlaying.play(50, loop);
					return;
				}
			}
		}
	}
}
