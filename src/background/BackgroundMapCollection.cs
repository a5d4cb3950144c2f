/*
 * Keeps up to ten maps and ten tilesets in fixed arrays and draws a map layer with a chosen
 * tileset. addMap and addTileset return the index to pass to the draw overloads, and maps are
 * paired with tilesets only at draw time. Every map is built with the same screen size in tiles
 * and the same engine callback.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.util;
using com.alrania.engine.gameadapters;


namespace com.alrania.engine.background
{
	public class BackgroundMapCollection
	{
		private const int MAX_NUM_MAPS = 10;
		private const int MAX_NUM_TILESETS = 10;
		
		private AdapterCollection adapterCollection;
		private int currentMapIndex;
		private int currentTilesetIndex;
		
		public int screenWidthInTiles;
		public int screenHeightInTiles;
		
		private EngineCallback engineCallback;
		
		private Map[] maps = new Map[MAX_NUM_MAPS];
	
		private Image2D[] tileSets = new Image2D[MAX_NUM_TILESETS];
	
		public BackgroundMapCollection(EngineCallback engineCallback, AdapterCollection adapterCollection, int screenWidthInTiles, int screenHeightInTiles)
		{
			this.adapterCollection = adapterCollection;
			this.screenWidthInTiles = screenWidthInTiles;
			this.screenHeightInTiles = screenHeightInTiles;
			this.engineCallback = engineCallback;
		}
	
		/// <summary>
		/// Indices are handed out in order, from 0 up to 9.
		/// </summary>
		public int addMap(string filename)
		{
			maps[currentMapIndex++] = new Map(adapterCollection.getResources(), 
					filename, screenWidthInTiles, screenHeightInTiles, this.engineCallback);
			return currentMapIndex - 1;
		}
	
		public int addTileset(string filename)
		{
			tileSets[currentTilesetIndex++] = adapterCollection.getImage2DFactory().create(filename);
			return currentTilesetIndex - 1;
		}
		
		/// <summary>
		/// Draws at base depth 0. The map's layer properties must have been set before any draw.
		/// </summary>
		public void draw(int mapIndex, int layerIndex, int tileIndex, int x, int y)
		{
			maps[mapIndex].draw(x, y, 0, layerIndex, tileSets[tileIndex]);
		}
		
		public void draw(int mapIndex, int layerIndex, int tileIndex, int x, int y, float z)
		{
			maps[mapIndex].draw(x, y, z, layerIndex, tileSets[tileIndex]);
		}
		
		public Map getMap(int mapIndex)
		{
			return maps[mapIndex];
		}
		
		public void update()
		{
		}
	
		
		/// <summary>
		/// Draws every layer of the map at the same position, in layer order, at base depth 0.
		/// </summary>
		public void draw(Map map, int tileIndex, V2 pos)
		{
			for (int layerIndex = 0; layerIndex < map.getNumLayers(); layerIndex++)
			{
				map.draw((int)pos.x, (int)pos.y, 0, layerIndex, tileSets[tileIndex]);
			}
		}
		
		
	}
}
