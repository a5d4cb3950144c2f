/*
 * Loads a tile map from a binary stream and draws the visible part of one layer by copying
 * tile-sized regions from a tileset image. Layer properties must be set with setlayerProperties
 * before drawing or counting layers. The query methods return 0 for coordinates outside the map.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.gameadapters;


namespace com.alrania.engine.background
{
	public class Map
	{
		public const int EMPTY_TILE = 0;
		public const int STAND_TILE = 1;
		public const int DIE_TILE = 2;
		
		/// <summary>
		/// Indexed as [layer][x][y]. Every layer has the same width and height, so bounds are
		/// checked against layer 0.
		/// </summary>
		public int[][][] map = null;
		
		public int screenWidthInTiles;
		public int screenHeightInTiles;
		public int tileWidth;
		public int tileHeight;
		public LayerProperties[] layerProperties;

		/// <summary>
		/// The layer that getTilePropertyForStandingLayer reads. With this default, the map needs
		/// at least four layers.
		/// </summary>
		public int standingLayer = 3;
		
		public int widthInTiles;
		public int heightInTiles;
		
		public int[] tileProperties;

		private EngineCallback engineCallback;
		
		public Map (Resources resources, string filename, int screenWidthInTiles, 
						int screenHeightInTiles, EngineCallback engineCallback)
		{

			this.engineCallback = engineCallback;
			//resource obtaining
			Stream file = resources.startStream(filename);
			
			
			
						
			//reading the values from the file
			widthInTiles = file.readInt();
			// The header is five ints: width in tiles, height in tiles, tile width in pixels, tile
			// height in pixels, then the layer count.
			heightInTiles = file.readInt();
			tileWidth = file.readInt();
			tileHeight = file.readInt();
			int numLayers = file.readInt();
			
			//read in the map
			map = new int[numLayers][][];
			for (int i = 0; i < numLayers; i++)
			{
				map[i] = new int[widthInTiles][];
				for (int j = 0; j < widthInTiles; j++)
				{
					map[i][j] = new int[heightInTiles];
				}
			}
			
			// The file stores each layer row by row (y outer, x inner), while the array is indexed
			// x before y.
			for (int layer = 0; layer < numLayers; layer++)
			{
				for (int y = 0; y < heightInTiles; y++)
				{
					for (int x = 0; x < widthInTiles; x++)
					{
						map[layer][x][y] = file.readInt();
					}
				}
			}
			
			//read in the tile properties
			int numProps = file.readInt();
			tileProperties = new int[numProps];
			
			for (int i = 0; i < numProps; i++)
			{
				tileProperties[i] = file.readInt();
			}

			file.close();
			//set screen width and height		
			this.screenWidthInTiles = screenWidthInTiles;
			this.screenHeightInTiles = screenHeightInTiles;
		}
	
		public void draw(int xx, int yy, float z, int layerIndex, 
			Image2D tileSet)
		{
			// Scales the scroll position per layer: with a multiplier of 0.5, a scroll of 100
			// moves the layer 50 pixels.
			xx = (int)(xx * layerProperties[layerIndex].positionMultiplicator);
			yy = (int)(yy * layerProperties[layerIndex].positionMultiplicator);
			
			newPos[0] = xx;
			newPos[1] = yy;
			// The callback receives the shared newPos buffer and may change it. Its values then
			// replace xx and yy.
			engineCallback.willDrawLayer (layerIndex, newPos);
			xx = newPos[0];
			yy = newPos[1];
			
			// Example with 32-pixel tiles and xx = 70: drawing starts at column 2, and the
			// leftover 6 shifts every tile 6 pixels left.
			int tileColIndex = xx / tileWidth;
			int tileRowIndex = yy / tileHeight;
			
			xx = xx % tileWidth;
			yy = yy % tileHeight;
			
			// One extra row and one extra column cover tiles that are only partly on screen.
			for (int y = tileRowIndex; y < tileRowIndex + screenHeightInTiles + 1; y++)
			{
				for (int x = tileColIndex; x < tileColIndex + screenWidthInTiles + 1; x++)
				{
					draw(-xx + (x - tileColIndex) * tileWidth, -yy + (y - tileRowIndex) * tileHeight, x, y, 
							z + layerProperties[layerIndex].z, layerIndex, tileSet);
				}
			}
		}
	
		private void draw (int xx, int yy, int x, int y, float z, int layerIndex, Image2D tileSet)
		{
			if (x < 0 || x >= map[0].Length)
			{
				return;
			}
			if (y < 0 || y >= map[0][0].Length)
			{
				return;
			}
			// Stored values are 1-based: 0 is no tile, and 1 draws the first tile of the set.
			int tileIndex = map[layerIndex][x][y] - 1;
			
			if (tileIndex < 0) return;
				
				// Tiles are numbered across the tileset, then down. With 4 columns, index 5 is
				// column 1, row 1.
				int numCols = tileSet.getWidth() / tileWidth;
			int sx = tileIndex % numCols;
			int sy = tileIndex / numCols;
			tileSet.draw(xx, yy, z, sx * tileWidth, sy * tileHeight,
							tileWidth, tileHeight, 1, 1, 1, 1);
			
		}
		
		
		public void setlayerProperties(LayerProperties[] layerProperties)
		{
			this.layerProperties = layerProperties;
		}
	
		public int getNumLayers()
		{
			return layerProperties.Length;
		}
		
		public int getWidth()
		{
			return tileWidth * map[0].Length;
		}
	
		public int getTileWidth()
		{
			return tileWidth;
		}
		
		public int getTileFor(int layer, int x, int y)
		{
			if (x < 0 || x >= map[0].Length)
			{
				return 0;
			}
			if (y < 0 || y >= map[0][0].Length)
			{
				return 0;
			}
			return map[layer][x][y];
		}
		
		public int getTilePropertyFor(int layer, int x, int y)
		{
			if (x < 0 || x >= map[0].Length)
			{
				return 0;
			}
			if (y < 0 || y >= map[0][0].Length)
			{
				return 0;
			}
			int tileValue = map[layer][x][y];
			
			
			// Stored value 0 gives property 0; otherwise value v maps to tileProperties[v - 1].
			if (tileValue == 0) return 0;
			return tileProperties[tileValue - 1];
		}
		
		public int getTilePropertyForStandingLayer(int x, int y)
		{
			
			if (x < 0 || x >= map[0].Length)
			{
				return 0;
			}
			if (y < 0 || y >= map[0][0].Length)
			{
				return 0;
			}
			int tileValue = map[standingLayer][x][y];
			
			if (tileValue == 0) return 0;
			return tileProperties[tileValue - 1];
		}

		private int[] newPos = new int[2];

	
		/// <summary>
		/// Scans the column under x from the bottom row up to row 1 and returns the top pixel y of
		/// the first STAND_TILE found, or 0 if none is found. With 10 rows of 32 pixels, the scan
		/// starts at y = 288.
		/// </summary>
		public float getLowestStandableForXPosition(float x)
		{
			
			
			int xTile = (int)x / tileWidth;
			
			float tileYPos = (heightInTiles - 1) * tileHeight;
			
			for (int tileYTile = (heightInTiles - 1); tileYTile > 0; tileYTile--)
			{
				if (getTilePropertyForStandingLayer(xTile, tileYTile) == STAND_TILE)
				{
					return tileYPos;
				}
				tileYPos -= tileHeight;
			}
			return 0;
		}
	}
}
