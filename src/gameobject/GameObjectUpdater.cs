/*
 * Advances one live object by a frame after its script has run. The order is animation and
 * emitters, aim, movement, then either riding an elevator or tile gravity, then death handling and
 * clipping at the camera edge. The result says whether the object stays active, and the same value
 * is written to its active field. standingOnElevator is a one-frame flag, set by collision checks
 * earlier in the frame and cleared here.
 */
using com.alrania.engine.background;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.util;

namespace com.alrania.engine.gameobject {

    public class GameObjectUpdater {
        private GameObject nullGameObject = new GameObject();
        /// <summary>
        /// One tile target is shared by all objects; its map is set again before each use.
        /// </summary>
        private GravityRunnerTargetTile gravityRunnerTarget = new GravityRunnerTargetTile();

        public bool update(GameObject gameObject, V2 cameraPosition, V2 cameraSize, Map map, GameObjectManager gameObjectManager) {

            int index = -1;
            if (gameObject.animatedObject != null) {
                // An animation update that returns true makes the object inactive, and emitters
                // are checked only while it stays active.
                gameObject.active = !gameObject.animatedObject.update(gameObject.animationRunnerVariables);
                if (gameObject.active) {
                    gameObject.animatedObject.animations[gameObject.animationRunnerVariables.animation].checkEmitters(gameObject.animationRunnerVariables, index, gameObject.position.x, gameObject.position.y, gameObject.rotation, gameObject.mirrored, gameObject.animationRunnerVariables.time - 1, gameObjectManager, gameObject, gameObjectManager.frameInterpolator);
                }
            }

            gameObject.aim.update(gameObject);
            gameObject.movement.move(gameObject.position);

            // While standing on an elevator, the object moves with the elevator's movement instead
            // of gravity. Clearing the flag means the next frame's collision check must set it
            // again.
            if (gameObject.standingOnElevator) {
                gameObject.elevatorObject.movement.move(gameObject.position);
                gameObject.standingOnElevator = false;
            } else {
                gravityRunnerTarget.setMap(map);
                gameObject.gravityRunner.update(gameObject, cameraPosition, gravityRunnerTarget, true);
            }

            if (gameObject.collisionActive) {

                // Runs only while collisionActive is true and clears it, so the dead animation,
                // dead script and objectDead callback happen once per death.
                if (gameObject.dead || gameObject.energy <= 0) {
                    gameObject.collisionActive = false;
                    gameObject.animationRunnerVariables.setAnimation(gameObject.deadAnimation, AnimationRunnerVariables.ONCE_REMOVE);
                    gameObject.scriptHolder.init(gameObject.deadScript);
                    gameObject.dead = true;
                    if (gameObject.lastHitBy == null) {
                        gameObject.lastHitBy = nullGameObject;
                    }
                    gameObjectManager.engineCallback.objectDead(gameObject, gameObjectManager.getEngine());
                }
            }

            // The counter falls every frame, even without autoClip. Clipping waits until it
            // reaches zero, which gives a new object time to come into view.
            gameObject.autoClipCounter--;
            if (gameObject.autoClip) {
                if (gameObject.autoClipCounter <= 0 && isOutSideCamera(gameObject, cameraPosition, cameraSize)) {
                    gameObject.active = false;
                }
            }

            return gameObject.active;
        }

        /// <summary>
        /// True when the position, widened by the padding, lies fully past any camera edge.
        /// Example: camera x 100, width 320, padding 16 gives outside for x below 84 or above 436.
        /// </summary>
        private bool isOutSideCamera(GameObject gameObject, V2 cameraPosition, V2 cameraSize) {
            if (gameObject.position.x + gameObject.autoClipPadding < cameraPosition.x) {
                return true;
            }
            if (gameObject.position.y + gameObject.autoClipPadding < cameraPosition.y) {
                return true;
            }
            if (gameObject.position.x - gameObject.autoClipPadding > cameraPosition.x + cameraSize.x) {
                return true;
            }
            if (gameObject.position.y - gameObject.autoClipPadding > cameraPosition.y + cameraSize.y) {
                return true;
            }
            return false;
        }

    }

}
