/*
 * Lists the hooks a game supplies to the engine: window setup, initialization, per-player
 * character updates, emitter and object creation, collisions, object death, per-frame update,
 * drawing, the press-start screen and quitting. Most hooks receive the Engine itself, so the game
 * can act on it from inside a callback. Several return a bool or an object, which hands a result
 * back to the calling engine code.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.engine.windowsystem;
using com.alrania.engine.adapters;

namespace com.alrania.engine.gameadapters {
	public interface EngineCallback {

		void createWindows(WindowCollection windowCollection, Engine engine);
		void engineInitialized(Engine engine, AdapterCollection adapterCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection);
		/// <summary>
		/// Takes the player number together with that player's WindowInputHelper.
		/// </summary>
		void mainCharacterUpdate(int player, WindowInputHelper inputAdapter, Engine engine);
		V2 getBackgroundPosition();
		bool emitterCreated(int objectType, GameObject gameObject, Script script, GameObjectManager gameObjectManager, Engine engine, GameObject createdBy);
		GameObject emitterWillCreate(Engine engine, GameObject gameObject, GameObject createdBy);
		void objectCreated(GameObject gameObject, GameObject createdBy, Engine engine);

		bool collisionOccurred(GameObject gameObject1, GameObject gameObject2, Engine engine);
		void objectDead(GameObject go, Engine e);

		/// <summary>
		/// Receives the whole array of input helpers at once, unlike mainCharacterUpdate, which
		/// gets a single helper.
		/// </summary>
		bool frameUpdate(Engine engine, WindowInputHelper[] InputAdapters);

		void draw(Engine engine);
		void drawPressStartScreen(Engine engine);

		bool shouldQuit();

		void willDrawLayer(int layerIndex, int[] pos);
	}
}
