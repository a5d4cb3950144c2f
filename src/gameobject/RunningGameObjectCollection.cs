/*
 * A pool of preallocated objects for one type, 100 slots by default, where the active flag marks
 * live slots and free slots are reused. addObject initialises the first free slot from a template.
 * update runs each live object's script and then the updater. checkCollision pairs this pool with
 * another: touching objects trade energy and are marked hit, or an object lands on a standable one
 * as if on an elevator.
 */
using com.alrania.engine.background;
using com.alrania.engine.gameadapters;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.script;
using com.alrania.engine.util;

namespace com.alrania.engine.gameobject {

    public class RunningGameObjectCollection {
        /// <summary>
        /// Static and shared by every pool, but read only when a pool is constructed.
        /// </summary>
        public static int MAX_NUMBER_OF_RUNNING_OBJECTS = 100;
        private GameObject[] gameObjects;
        private GravityRunnerTargetObject gravityRunnerTarget = new GravityRunnerTargetObject();
        private GameObjectManager gameObjectManager;
        /// <summary>
        /// tmpPos, tmpV and tmpGo are scratch fields reused by getClosestObject.
        /// </summary>
        private V2 tmpPos;
        private V2 tmpV = new V2();
        private GameObject tmpGo;
        private Engine engine;

        public RunningGameObjectCollection(GameObjectManager gameObjectManager, Engine engine) {
            this.engine = engine;
            this.gameObjectManager = gameObjectManager;
            gameObjects = new GameObject[MAX_NUMBER_OF_RUNNING_OBJECTS];
            for (int i = 0; i < gameObjects.Length; i++) {
                gameObjects[i] = new GameObject();
            }
        }

        /// <summary>
        /// Returns the slot's own object initialised from the template, not the template itself, or
        /// null when all slots are active. The creation callback is reached through
        /// engine.gameObjectManager.
        /// </summary>
        public GameObject addObject(GameObject gameObject, Script script, GameObject createdBy) {
            for (int i = 0; i < gameObjects.Length; i++) {
                if (!gameObjects[i].active) {
                    gameObjects[i].init(gameObject, script);
                    engine.gameObjectManager.engineCallback.objectCreated(gameObjects[i], createdBy, engine);
                    return gameObjects[i];
                }
            }
            return null;
        }

        public void update(ScriptRunner runner, GameObjectUpdater updater, V2 cameraPosition, V2 cameraSize, Map map) {
            for (int i = 0; i < gameObjects.Length; i++) {
                if (!gameObjects[i].active) {
                    continue;
                }
                // A script may deactivate its object, and the updater is then skipped for it.
                runner.runFrame(gameObjects[i]);
                if (!gameObjects[i].active) {
                    continue;
                }
                updater.update(gameObjects[i], cameraPosition, cameraSize, map, gameObjectManager);
            }
        }

        public void draw(FrameInterpolator frameInterpolator, V2 cameraPosition, float z) {
            for (int i = 0; i < gameObjects.Length; i++) {
                if (gameObjects[i].active) {
                    gameObjects[i].draw(frameInterpolator, cameraPosition, z);
                }
            }
        }

        /// <summary>
        /// Objects from this pool act as gameObject and the other pool's objects as gameObjects[i].
        /// For example, MAIN.checkCollision(ENEMY) tests each live main object against every enemy.
        /// </summary>
        public void checkCollision(RunningGameObjectCollection runningGameObjects, V2 cameraPosition, V2 cameraSize) {
            for (int i = 0; i < gameObjects.Length; i++) {
                if (!gameObjects[i].active || !gameObjects[i].collisionActive) {
                    continue;
                }
                runningGameObjects.checkCollisionWithObject(gameObjects[i], cameraPosition, gameObjectManager.engineCallback);
            }
        }

        private void checkCollisionWithObject(GameObject gameObject, V2 cameraPosition, EngineCallback engineCallback) {
            for (int i = 0; i < gameObjects.Length; i++) {
                // Bullets on the other side are skipped when this side's object is ONLY_OBJECTS.
                // Enemies are skipped when the enemy itself is ONLY_BULLETS.
                int type = gameObjects[i].objectType;
                bool mayCollide = true;
                if (type == GameObjectManager.ENEMY_BULLET || type == GameObjectManager.MAIN_BULLET) {
                    if (gameObject.collisionWith == GameObjectManager.ONLY_OBJECTS) {
                        mayCollide = false;
                    }
                } else if (type == GameObjectManager.ENEMY) {
                    if (gameObjects[i].collisionWith == GameObjectManager.ONLY_BULLETS) {
                        mayCollide = false;
                    }
                }

                // Only the other side's hit flag is checked, so one object from the calling pool
                // can trade energy with several objects in the same pass.
                if (!gameObjects[i].active || !gameObjects[i].collisionActive || gameObjects[i].hit) {
                    continue;
                }
                if (!mayCollide) {
                    continue;
                }
                int e0Ind = gameObjects[i].animationRunnerVariables.animation;
                int e1Ind = gameObject.animationRunnerVariables.animation;
                // Each object's collision area is chosen by its current animation number, so the
                // arrays hold one area per animation.
                bool collision = gameObjects[i].collisionAreas[e0Ind].check(gameObjects[i], gameObject, gameObject.collisionAreas[e1Ind], cameraPosition);
                if (!collision) {
                    continue;
                }
                // A true result from the callback means it has handled the collision, so no energy
                // or landing logic runs.
                if (engineCallback.collisionOccurred(gameObject, gameObjects[i], engine)) {
                    continue;
                }
                // Against a standable object, gravity runs with the object target and without
                // starting a fall. standingOnElevator takes the landing result, so the updater
                // moves the object with the elevator only after a valid landing.
                if (gameObjects[i].collisionStandable) {
                    if (!gameObject.standingOnElevator) {
                        gameObject.gravityRunner.update(gameObject, cameraPosition, gravityRunnerTarget, false);
                        gameObject.standingOnElevator = gameObject.gravityRunner.lastCollisionIsValid;
                        gameObject.elevatorObject = gameObjects[i];
                    }
                } else {
                    // Each side loses the other's energy: 3 against 5 leaves -2 and 2.
                    int tmp = gameObject.energy;
                    gameObject.energy -= gameObjects[i].energy;
                    gameObjects[i].energy -= tmp;
                    gameObject.hit = true;
                    gameObjects[i].hit = true;
                    gameObjects[i].lastHitBy = gameObject;
                    gameObject.lastHitBy = gameObjects[i];
                }
            }
        }

        /// <summary>
        /// Only deactivates slots; nothing else is reset.
        /// </summary>
        public void clear() {
            for (int i = 0; i < gameObjects.Length; i++) {
                gameObjects[i].active = false;
            }
        }

        /// <summary>
        /// Picks the nearest active object that has a collision position. Ties keep the earlier
        /// slot, and null is returned when none is closer than 99999.
        /// </summary>
        public GameObject getClosestObject(V2 position) {
            float distance = 99999;
            tmpGo = null;
            for (int i = 0; i < gameObjects.Length; i++) {
                if (gameObjects[i].active) {
                    tmpPos = gameObjects[i].getCollisionPosition();
                    if (tmpPos == null) {
                        continue;
                    }
                    tmpV.set(tmpPos, position);
                    float objectDistance = tmpV.size();
                    if (objectDistance < distance) {
                        distance = objectDistance;
                        tmpGo = gameObjects[i];
                    }
                }
            }
            return tmpGo;
        }

        /// <summary>
        /// No bounds or active check; the slot is returned as it is.
        /// </summary>
        public GameObject get(int objectNumber) {
            return gameObjects[objectNumber];
        }

        /// <summary>
        /// Only lowers energy and marks hits; deaths follow in the updater for objects with
        /// collisionActive.
        /// </summary>
        public void smartBomb(int hits, GameObject gameObject) {
            for (int i = 0; i < gameObjects.Length; i++) {
                if (gameObjects[i].active) {
                    gameObjects[i].energy -= hits;
                    gameObjects[i].hit = true;
                    gameObjects[i].lastHitBy = gameObject;
                }
            }
        }
    }

}
