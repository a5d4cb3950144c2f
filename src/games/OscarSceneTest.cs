/*
 * Loads and shows one scene file, named when the object is built, as soon as the engine reports it
 * is initialized. Every other engine hook does nothing or returns a fixed value.
 */
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.engine.windowsystem;
using com.alrania.engine.background;
using com.alrania.engine.adapters;
using com.alrania.engine.gameadapters;
using com.alrania.engine.gameobject.animation;

namespace com.alrania.engine.games {
	public class OscarSceneTest: EngineCallback {
		/// <summary>
		/// Scene file name from the constructor, passed unchanged to loadAndShowScene in
		/// engineInitialized.
		/// </summary>
		private string sceneFilename		= null;	
		private V2	   pos				= new V2();
	
		public OscarSceneTest(string sceneFilename) {
			this.sceneFilename = sceneFilename;
		}
		
		public void engineInitialized(Engine engine, AdapterCollection adapterCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection) {	
			// Scene loading happens here rather than in the constructor, because the engine
			// instance is first available in this callback.
			engine.loadAndShowScene(sceneFilename, true);
		}
		
		/// <summary>
		/// Returns the same V2 instance on every call. Nothing in this class moves it, so the
		/// background position stays at whatever the V2 constructor gives.
		/// </summary>
		public V2 getBackgroundPosition() {		
			return pos;
		}

		public void loadAnimatedObjects(Engine engine, AnimatedObjectCollection animatedObjects, AnimatedImageCollection animatedImageCollection, GameObjectPropertiesCollection gops) {	
		}

		public void mainCharacterUpdate(int playerIndex, WindowInputHelper inputAdapter, Engine engine) {
		}

		public void loadBackgrounds(Engine engine, BackgroundMapCollection background) {
		}

		public bool frameUpdate (Engine engine, WindowInputHelper[] inputAdapters) {
			// Returning true keeps the frame loop going.
			return true;
		}
		
		public bool emitterCreated(int objectType, GameObject gameObject, Script script, GameObjectManager gameObjectManager, Engine engine, GameObject createdBy) {
			// Always returns false; no emitted object is handled here.
			return false;
		}
		
		public bool collisionOccurred(GameObject gameObject1, GameObject gameObject2, Engine engine) {			
			// Always returns false for every pair of colliding objects.
			return false;
		}

		public void draw(Engine engine) {
		}		
		
		public void createWindows(WindowCollection windowCollection, Engine engine) {
		}	

		public void objectDead(GameObject go, Engine engine) {}

		public void drawPressStartScreen(Engine engine) {}
	
		public bool shouldQuit() {
			// Never asks the engine to quit.
			return false;
		}

		public void objectCreated(GameObject gameObject, GameObject createdBy, Engine engine) {
		}

		public void willDrawLayer(int layerIndex, int[]pos) {}

		public GameObject emitterWillCreate(Engine engine, GameObject gameObject, GameObject createdBy) {
			// Always returns null for every emitter request.
			return null;
		}
	} //End class
} //End namespace
