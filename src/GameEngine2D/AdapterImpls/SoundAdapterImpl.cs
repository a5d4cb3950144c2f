/*
 * Plays one sound effect or one song, loaded by content name. Effects share a static pool of 32
 * instances: play takes the first free slot and drops the sound when all are busy, and update must
 * be called regularly to dispose stopped instances and free their slots. Songs go through the
 * single global MediaPlayer, so starting one replaces any song already playing.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.util;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace GameEngine2D.AdapterImpls
{
	internal class SoundAdapterImpl : SoundAdapter
	{
	
		private SoundEffect soundEffect;
		private Song song;
		private bool isMusic;
		
		static SoundEffectInstance[] playingSounds = new SoundEffectInstance[32];
		
		
		public static void update() {
			for (int i=0;i<playingSounds.Length;i++) {
				if (playingSounds[i] != null && playingSounds[i].State == SoundState.Stopped) {
					playingSounds[i].Dispose();
					playingSounds[i] = null;
				}
			}
		}
		
		
		public  SoundAdapterImpl(Game1 game, string filename, bool isMusic)
		{
			if (isMusic) {
				this.isMusic = isMusic;
				song = game.Content.Load<Song>(filename);
				
			} else {
				soundEffect = game.Content.Load<SoundEffect>(filename);
			}
		}
		
		/// <summary>
		/// prio is not used. For effects, loop is ignored as well, and each effect plays once at
		/// volume 0.3.
		/// </summary>
		public void play(int prio, bool loop)
		{
			if (isMusic) {
				MediaPlayer.Volume = 1.0f;
				MediaPlayer.Play(song);
				MediaPlayer.IsRepeating = loop;
			} else {
				
				for (int i=0;i<32;i++) {
					if (playingSounds[i]==null) {
						playingSounds[i] = soundEffect.CreateInstance();
						playingSounds[i].Volume = 0.3f;
						playingSounds[i].Pitch = 0.0f;
						playingSounds[i].Pan = 0.0f;
						playingSounds[i].Play();
						return;
					}
				}
				
			}
		}

		public void stop()
		{
			if (isMusic) {
				MediaPlayer.Stop();
			}
		}

	}
}
