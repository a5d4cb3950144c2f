/*
 * Keeps game objects in six fixed-size pools, one per object type, and drives them once per frame.
 * update first runs collision checks between chosen pairs of pools, then lets every pool run
 * scripts and movement for its live objects. draw renders the pools in a fixed order with rising
 * depth values. New objects arrive through addObject, or through emitObject, which lets the engine
 * callback replace the object or take over adding it. The pool index is also the type stamped onto
 * each object.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.background;
using com.alrania.engine.gameadapters;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.gameobject.animation.interpolations;
using com.alrania.engine.script;
using com.alrania.engine.script.util;
using com.alrania.engine.util;

namespace com.alrania.engine.gameobject {

    public class GameObjectManager {
        /// <summary>
        /// Values for an object's collisionWith setting, read by RunningGameObjectCollection when
        /// it decides which pairs may collide.
        /// </summary>
        public const int BOTH_BULLETS_AND_OBJECTS = 0;
        public const int ONLY_BULLETS = 1;
        public const int ONLY_OBJECTS = 2;

        /// <summary>
        /// Object types; each value is also the index of its pool in runningGameObjects, so they
        /// must stay distinct and within 0 to 5.
        /// </summary>
        public const int ENEMY = 0;
        public const int ENEMY_BULLET = 1;
        public const int MAIN = 2;
        public const int MAIN_BULLET = 3;
        public const int NON_INTERACTIVE = 4;
        public const int PICKUP = 5;

        /// <summary>
        /// Indexed by the type constants above; the constructor fills all six slots.
        /// </summary>
        private RunningGameObjectCollection[] runningGameObjects;
        private GameObjectUpdater updater = new GameObjectUpdater();
        private ScriptRunner runner;
        public FrameInterpolator frameInterpolator;
        public EngineCallback engineCallback;

        private GameObject nullObject = new GameObject();
        private Engine engine;
        /// <summary>
        /// Scratch field that emitObject reuses to hold the object it will actually add.
        /// </summary>
        private GameObject go;

        public GameObjectManager(GlobalEvents globalEvents, EngineCallback engineCallback, InterpolationCollection interpolationCollection, Engine engine) {
            frameInterpolator = new FrameInterpolator(interpolationCollection);
            this.engineCallback = engineCallback;
            runner = new ScriptRunner(globalEvents);
            runningGameObjects = new RunningGameObjectCollection[6];
            runningGameObjects[ENEMY] = new RunningGameObjectCollection(this, engine);
            runningGameObjects[MAIN] = new RunningGameObjectCollection(this, engine);
            runningGameObjects[MAIN_BULLET] = new RunningGameObjectCollection(this, engine);
            runningGameObjects[NON_INTERACTIVE] = new RunningGameObjectCollection(this, engine);
            runningGameObjects[PICKUP] = new RunningGameObjectCollection(this, engine);
            runningGameObjects[ENEMY_BULLET] = new RunningGameObjectCollection(this, engine);
            this.engine = engine;
        }

        /// <summary>
        /// Stamps the type on the template before handing it to the pool, and returns the pool's
        /// own slot object, or null when that pool has no free slot.
        /// </summary>
        public GameObject addObject(int type, GameObject gameObject, Script script) {
            gameObject.objectType = type;
            return addObject(gameObject, runningGameObjects[type], script, nullObject);
        }

        public GameObject addObject(int type, GameObject gameObject, Script script, GameObject createdBy) {
            gameObject.objectType = type;
            return addObject(gameObject, runningGameObjects[type], script, createdBy);
        }

        private GameObject addObject(GameObject gameObject, RunningGameObjectCollection collection, Script script, GameObject createdBy) {
            return collection.addObject(gameObject, script, createdBy);
        }

        /// <summary>
        /// Collisions are checked before anything moves this frame, so energy lost in a hit is seen
        /// by the updater in the same call, where energy at or below zero starts the death
        /// sequence.
        /// </summary>
        public void update(V2 cameraPosition, V2 cameraSize, Map map) {
            // perform intra-runner collision detection
            runningGameObjects[ENEMY].checkCollision(runningGameObjects[MAIN_BULLET], cameraPosition, cameraSize);
            // The main pool is tested against pickups, enemies and enemy bullets, and enemies
            // against main bullets; no pair involves NON_INTERACTIVE, and bullets are never tested
            // against bullets.
            runningGameObjects[MAIN].checkCollision(runningGameObjects[PICKUP], cameraPosition, cameraSize);
            runningGameObjects[MAIN].checkCollision(runningGameObjects[ENEMY], cameraPosition, cameraSize);
            runningGameObjects[MAIN].checkCollision(runningGameObjects[ENEMY_BULLET], cameraPosition, cameraSize);
            // update objects
            for (int i = 0; i < runningGameObjects.Length; i++) {
                // Every pool is updated, including NON_INTERACTIVE, in index order.
                runningGameObjects[i].update(runner, updater, cameraPosition, cameraSize, map);
            }
        }

        /// <summary>
        /// Depth rises by 0.02 per pool: enemies 0.1, pickups 0.12, main 0.14, main bullets 0.16,
        /// non-interactive 0.18 and enemy bullets 0.20.
        /// </summary>
        public void draw(V2 cameraPosition) {
            float z = .1f;
            runningGameObjects[ENEMY].draw(frameInterpolator, cameraPosition, z);
            z += .02f;
            runningGameObjects[PICKUP].draw(frameInterpolator, cameraPosition, z);
            z += .02f;
            runningGameObjects[MAIN].draw(frameInterpolator, cameraPosition, z);
            z += .02f;
            runningGameObjects[MAIN_BULLET].draw(frameInterpolator, cameraPosition, z);
            z += .02f;
            runningGameObjects[NON_INTERACTIVE].draw(frameInterpolator, cameraPosition, z);
            z += .02f;
            runningGameObjects[ENEMY_BULLET].draw(frameInterpolator, cameraPosition, z);
        }

        /// <summary>
        /// A non-null result from emitterWillCreate replaces the given object. If emitterCreated
        /// returns true, the callback has dealt with the object and it is not added here.
        /// </summary>
        public void emitObject(int objectType, GameObject gameObject, Script script, GameObject createdBy) {
            go = engineCallback.emitterWillCreate(engine, gameObject, createdBy);
            if (go == null) {
                go = gameObject;
            }
            if (!engineCallback.emitterCreated(objectType, go, script, this, engine, createdBy)) {
                addObject(objectType, go, script, createdBy);
            }
        }

        /// <summary>
        /// Only marks slots inactive; their data stays until init reuses the slot.
        /// </summary>
        public void clearAll() {
            for (int i = 0; i < runningGameObjects.Length; i++) {
                runningGameObjects[i].clear();
            }
        }

        /// <summary>
        /// objectType must be one of the type constants, as there is no range check.
        /// </summary>
        public RunningGameObjectCollection getRunningObjects(int objectType) {
            return runningGameObjects[objectType];
        }

        /// <summary>
        /// Passes hits to one pool, which subtracts them from the energy of each of its live
        /// objects.
        /// </summary>
        public void smartBomb(int hits, int objectType, GameObject gameObject) {
            runningGameObjects[objectType].smartBomb(hits, gameObject);
        }

        public Engine getEngine() {
            return engine;
        }

    }

}
