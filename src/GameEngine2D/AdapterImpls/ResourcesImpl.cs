/*
 * Loads game data from the Content/resources folder, parses numbers, builds sound adapters and
 * keeps hiscores in isolated storage. The text loaders skip lines starting with # and empty lines,
 * and return null when the file cannot be opened. The int and float parsers share one parseError
 * flag; each call resets it, so wasParseError describes only the latest parse.
 */
using System.Collections.Generic;
using com.alrania.engine.adapters;
using com.alrania.engine.util;
using System;
using System.IO;	
using System.IO.IsolatedStorage;
using System.Globalization;

namespace GameEngine2D.AdapterImpls
{
	public class ResourcesImpl : Resources
	{
		private Game1 game;
		private bool parseError = false;

		/// <summary>
		/// Player display names, defaulting to Guest 1 to Guest 4. getUsername takes a 0-based
		/// player index into this array.
		/// </summary>
		public string[] name = new string[4];
		
		public ResourcesImpl(Game1 game)
		{
			this.game = game;
			name [0] = "Guest 1";
			name [1] = "Guest 2";
			name [2] = "Guest 3";
			name [3] = "Guest 4";
		}
		
		public com.alrania.engine.adapters.Stream startStream(string filename)
		{
			return new StreamImpl(filename);
		}
	
		/// <summary>
		/// Returns the table by column, as dataArray[column][row]. For example, lines "a,b" and
		/// "c,d" give [["a","c"],["b","d"]].
		/// </summary>
		public string[][] loadTextDataFileAsString(string fileName)
		{
			List<string> list = new List<string>();
	
			StreamReader file;
			try {
			
			file = new StreamReader("Content/resources/" + fileName);
			} catch (Exception e) {
				return null;
			}
			string line;
			while ((line = file.ReadLine()) != null)
			{
				// The test runs on the untrimmed line, so a line holding only spaces is kept as a
				// row.
				if (!line.StartsWith("#") && !line.Equals(""))
				{
					list.Add(line);
				}
			}
			
			// The column count comes from the first kept line, and every later row must have at
			// least that many comma-separated entries.
			int rowlength = getRowLength(list[0]);
			
			int numRows = list.Count;
			
			string[][] dataArray = new string[rowlength][];
			for (int i = 0; i < rowlength; i++)
			{
				dataArray[i] = new string[numRows];
			}
			
			//read row by row
			for (int row = 0; row < numRows; row++)
				{
					string nonTrimmedString = list[row].Trim();
					string[] rowEntries = nonTrimmedString.Split(new char[] {','});
					
					for (int index = 0; index < rowlength; index++)
					{
						dataArray[index][row] = rowEntries[index];
					}
				}
			file.Close();
			return dataArray;
		}
		
		private int getRowLength(string line)
		{
			string nonTrimmedString = line.Trim();
	 		string[] rowEntries = nonTrimmedString.Split(new char[] {','});
			
			return rowEntries.Length;
		}
		
		public string getPropertyFilename(string filename)
		{
			// Swaps the extension for .txt, so "level1.map" gives "level1.txt".
			return filename.Substring(0, filename.LastIndexOf('.')) + ".txt";
			
		}
		
		/// <summary>
		/// On failure returns 0 and sets the flag read by wasParseError, so a 0 result alone does
		/// not tell a real 0 from an error.
		/// </summary>
		public int parseIntFromString(string value)
		{
			parseError = false;
			try
			{
				return int.Parse(value.Trim(), NumberStyles.Integer);
			}
			catch (Exception e) {}
			parseError = true;
			return 0;
		}
	
		public float parseFloatFromString(string value)
		{
			parseError = false;
			try
			{
				return float.Parse(value.Trim(), CultureInfo.InvariantCulture);
			}
			catch (Exception e) {}
			
			parseError = true;
			return 0.0f;
		}
		
		public string getAnimationFilename(string filename)
		{
			// Keeps everything up to and including the last "_a", so "hero_a3.png" gives "hero_a".
			return filename.Substring(0, filename.LastIndexOf("_a")) + "_a";
		}
		
		public string[] loadScript(string filename)
		{
			List<string> list = new List<string>();
			
			StreamReader file;
			try {
			
				file = new StreamReader("Content/resources/" + filename);
			} catch (Exception e) {
				return null;
			}
			string line;
			while ((line = file.ReadLine()) != null)
			{
				// Lines are trimmed before the checks, so blank lines and indented comment lines
				// are dropped, and kept lines lose their outer spaces.
				line = line.Trim();
				if (!line.StartsWith("#") && line.Length > 0)
				{
					list.Add(line);
				}
			}
			
			int numRows = list.Count;
			string[] dataArray = new string[numRows];

			
			//read row by row
			for (int row = 0; row < numRows; row++)
				{
					dataArray[row] = list[row];
				}
			file.Close();
			return dataArray;
		}
		
		public bool wasParseError()
		{
			return parseError;
		}

		public SoundAdapter loadSound(string name)
		{
			int pos = name.LastIndexOf('.');
			// Strips the extension and adds the content folder, so "jump.wav" becomes
			// "resources/jump".
			string n = "resources/" + name.Substring(0, pos);
			return new SoundAdapterImpl(game, n, false);
		}

		public SoundAdapter loadMusic(string name)
		{
			int pos = name.LastIndexOf('.');
			string n = "resources/" + name.Substring(0, pos);
			return new SoundAdapterImpl(game, n, true);
		}
		
		
		public string getUsername(int player)
		{
			return name[player];
		}

		public  bool buyGame(int index)
		{
			return game.buyGame(index);
		}

		public bool isTrialGame ()
		{
			return game.isInTrialMode ();
		}

		/// <summary>
		/// Writes two lines per entry, tag then score, replacing any file of that name. Returns
		/// false if any step throws.
		/// </summary>
		public bool saveHiscores (HiscoreEntry[] entries, string filename)
		{
			try {
			
			IsolatedStorageFile iFile;   
			IsolatedStorageFileStream isoStream = null;   
			iFile = IsolatedStorageFile.GetUserStoreForApplication();   
			isoStream = iFile.CreateFile(filename); 
			
			StreamWriter writer = new StreamWriter(isoStream);
			for (int i=0;i<entries.Length;i++)
			{
				writer.WriteLine(entries[i].tag);
				writer.WriteLine(""+ entries[i].score);
			}
			
			writer.Flush();
			writer.Close();
			return true;
			} catch (Exception e) {
				return false;
			}
		}

		/// <summary>
		/// Reads the save format back into the caller's preallocated entries, in order. On any
		/// error it returns false, but entries read before the error have already been changed.
		/// </summary>
		public bool loadHiscores (HiscoreEntry[] entries, string filename)
		{
			try {
				
				IsolatedStorageFile iFile;   
				IsolatedStorageFileStream isoStream = null;   
				iFile = IsolatedStorageFile.GetUserStoreForApplication(); 
				isoStream = iFile.OpenFile(filename, FileMode.Open);   
				using StreamReader reader = new StreamReader(isoStream);   
				
				for (int i=0;i<entries.Length;i++)
				{
					string tag = reader.ReadLine();
					string scoreString = reader.ReadLine();
					entries[i].tag = tag;
					entries[i].score = int.Parse(scoreString.Trim(),NumberStyles.Integer);
				}
				reader.Close();
				return true;
			} catch (Exception e) {
				return false;
			}
			
		}

		public void changeScreenSize (bool fullScreen)
		{
			// Only sets the game's fullScreen field.
			game.fullScreen = fullScreen;
		}

	}
}
