/*
 * Simulates one object's vertical motion as a three-state machine of standing, jumping and
 * falling. Each update probes a target at the object's position. A standing surface within 10
 * units lands the object, a die tile kills it, and anything else starts a fall. The object then
 * moves by gravityCounter, which grows by 0.25 per update up to 8 while falling and shrinks while
 * jumping. The target is either the tile map or another object, so the same code serves ground and
 * elevators. The animation shown before a jump or fall is saved and restored on landing.
 */
using com.alrania.engine.background;
using com.alrania.engine.util;

namespace com.alrania.engine.gameobject {

    public class GravityRunner {
        public const float MAX_FALL_SPEED = 8;
        public const float GRAVITY = .25f;
        public const int FALLING = 0;
        public const int JUMPING = 1;
        public const int STANDING = 2;
        public const int IMPACT_ACTION_STAND = 0;
        public const int IMPACT_ACTION_DIE = 1;
        public const int IMPACT_ACTION_BOUNCE = 2;
        /// <summary>
        /// Taken only from the template in init; when false, update does nothing.
        /// </summary>
        public bool active;
        public float gravityCounter;
        /// <summary>
        /// One of FALLING, JUMPING or STANDING.
        /// </summary>
        private int state;
        /// <summary>
        /// True when there is nothing standable below; drop refuses while it is set.
        /// </summary>
        private bool standingOnBottom = true;

        public int idleAnimation;
        public int jumpAnimation;
        public int fallAnimation;
        public int lastAnimation;
        public int lastAnimationType;
        public int impactAction;
        /// <summary>
        /// Set true only when the latest update found a surface within landing range. The
        /// object-collision code reads it to decide whether the object stands on an elevator.
        /// </summary>
        public bool lastCollisionIsValid;

        /// <summary>
        /// Copies settings from a template runner and starts STANDING with zero speed, saving the
        /// object's current animation as the one to restore.
        /// </summary>
        public void init(GravityRunner runner, GameObject gameObject) {
            gravityCounter = 0;
            active = runner.active;
            fallAnimation = runner.fallAnimation;
            idleAnimation = runner.idleAnimation;
            jumpAnimation = runner.jumpAnimation;
            impactAction = runner.impactAction;
            state = STANDING;
            lastAnimation = gameObject.animationRunnerVariables.animation;
            lastAnimationType = gameObject.animationRunnerVariables.type;
            standingOnBottom = false;
        }

        public void update(GameObject gameObject, V2 cameraPosition, GravityRunnerTarget gravityRunnerTarget, bool shouldFallIfNoValidStanding) {

            if (!active) {
                return;
            }

            float x = gameObject.position.x;
            float y = gameObject.position.y;
            // Screen-relative objects are converted to world coordinates for probing only; their
            // position stays screen-relative.
            if (gameObject.relative.value == RelativeType.SCREEN) {
                x += cameraPosition.x;
                y += cameraPosition.y;
            }
            if (state == STANDING) {
                standingOnBottom = gravityRunnerTarget.setStandingAtBottom(x, y);
            }
            int impactProperty = gravityRunnerTarget.getImpactProperty(x, y);
            lastCollisionIsValid = false;
            if (impactProperty == Map.STAND_TILE) {
                // yDiff is how far the point lies inside the surface. For tiles of height 16, y 37
                // gives 5, so a fall lands and y is snapped to 32.
                float yDiff = gravityRunnerTarget.getYDiff(y);
                // A fall lands only when 0 <= yDiff < 10; otherwise it keeps going.
                if (state == FALLING) {
                    if ((yDiff < 10 && yDiff >= 0)) {
                        lastCollisionIsValid = true;
                        gameObject.position.y -= yDiff;
                        state = STANDING;
                        standingOnBottom = gravityRunnerTarget.setStandingAtBottom(x, y);
                        // The animation from before the fall comes back first, so a bounce saves
                        // it again as the one to restore.
                        if (!gameObject.dead) {
                            gameObject.animationRunnerVariables.setAnimation(lastAnimation, lastAnimationType);
                        }
                        // A bounce needs a landing speed of at least 2 and rebounds at half that
                        // speed, so landing at 6 starts a jump of force 3. The state is already
                        // STANDING here, so the jump starts without an override.
                        if (impactAction == IMPACT_ACTION_DIE) {
                            gameObject.dead = true;
                        } else if (impactAction == IMPACT_ACTION_BOUNCE) {
                            if (gravityCounter >= 2) {
                                initiateJump(gameObject, gravityCounter / 2, false);
                            }
                        }
                    }
                } else if (state == STANDING) {
                    // Losing the surface starts a fall only when the caller asks for it; the
                    // elevator probe passes false.
                    if ((yDiff < 10 && yDiff >= 0)) {
                        lastCollisionIsValid = true;
                    } else if (shouldFallIfNoValidStanding) {
                        setFalling(gameObject, true);
                    }
                }
            } else if (impactProperty == Map.DIE_TILE) {
                gameObject.dead = true;
            } else {
                // Any other property starts a fall, but only from STANDING, because setFalling is
                // not forced here.
                setFalling(gameObject, false);
            }

            // Falling moves by the current speed and then speeds up: 0, 0.25, 0.5 and so on, held
            // at 8.
            if (state == FALLING) {
                gameObject.position.y += gravityCounter;
                gravityCounter += GRAVITY;
                if (gravityCounter > MAX_FALL_SPEED) {
                    gravityCounter = MAX_FALL_SPEED;
                    return;
                }
            } else if (state == JUMPING) {
                // Jumping rises by the speed and slows by 0.25, so force 3 rises for 12 updates
                // before setFalling resets the speed to 0.
                gameObject.position.y -= gravityCounter;
                gravityCounter -= GRAVITY;
                if (gravityCounter <= .0f) {
                    setFalling(gameObject, true);
                }
            }
        }

        /// <summary>
        /// Acts from STANDING, or from any state when forced. The animation is saved only when not
        /// leaving a jump, since initiateJump already saved the one from before the jump.
        /// </summary>
        private void setFalling(GameObject gameObject, bool overrideState) {
            if (state == STANDING || overrideState) {
                gravityCounter = .0f;
                if (state != JUMPING) {
                    lastAnimation = gameObject.animationRunnerVariables.animation;
                    lastAnimationType = gameObject.animationRunnerVariables.type;
                }
                state = FALLING;
                if (!gameObject.dead) {
                    gameObject.animationRunnerVariables.setAnimation(fallAnimation);
                }
            }
        }

        /// <summary>
        /// Acts from STANDING, or from any state when forced; only a start from STANDING saves the
        /// current animation.
        /// </summary>
        public void initiateJump(GameObject gameObject, float force, bool overrideState) {
            if (state == STANDING || overrideState) {
                if (state == STANDING) {
                    lastAnimation = gameObject.animationRunnerVariables.animation;
                    lastAnimationType = gameObject.animationRunnerVariables.type;
                }
                state = JUMPING;
                gravityCounter = force;
                if (!gameObject.dead) {
                    gameObject.animationRunnerVariables.setAnimation(jumpAnimation);
                }
            }
        }

        /// <summary>
        /// Only while standing above something. The 10-unit push raises yDiff to at least 10 when
        /// the tile is at least 10 high, so the same surface is not landed on at once.
        /// </summary>
        public void drop(GameObject gameObject, float dropHeight) {
            if (state != STANDING || isAtBottom()) {
                return;
            }
            state = FALLING;
            gravityCounter = .0f;
            gameObject.position.y += 10;
            if (!gameObject.dead) {
                gameObject.animationRunnerVariables.setAnimation(fallAnimation);
            }
        }

        public void stopJump(GameObject gameObject) {
            if (state != JUMPING) {
                return;
            }
            state = FALLING;
            // The fall starts upward at half of what was left of the upward speed, so a cut jump
            // eases to its top before it drops.
            gravityCounter = -gravityCounter / 2;
            if (!gameObject.dead) {
                gameObject.animationRunnerVariables.setAnimation(fallAnimation);
            }
        }

        public bool isStanding() {
            return (state == STANDING);
        }

        /// <summary>
        /// Reflects the most recent standing check, not a fresh probe.
        /// </summary>
        public bool isAtBottom() {
            return standingOnBottom;
        }

    }

}
