/*
 * Gravity target used for landing on another object. Every probe reports a standing surface and
 * never the bottom, and depth is measured from CollisionArea.tmp1.ey0, so the collision check that
 * fills tmp1 must run just before.
 */
using com.alrania.engine.background;
using com.alrania.engine.util;

namespace com.alrania.engine.gameobject {

    public class GravityRunnerTargetObject : GravityRunnerTarget {

        public float getYDiff(float y) {
            return y - CollisionArea.tmp1.ey0 - 1;
        }

        public int getImpactProperty(float x, float y) {
            return Map.STAND_TILE;
        }

        public bool setStandingAtBottom(float x, float y) {
            return false;
        }
    }

}
