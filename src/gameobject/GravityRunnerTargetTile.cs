/*
 * Gravity target backed by the tile map. It turns positions into tile coordinates by division,
 * reads the standing-layer property there and measures depth inside the tile. setMap must be
 * called before any probe.
 */
using com.alrania.engine.background;

namespace com.alrania.engine.gameobject {

    public class GravityRunnerTargetTile : GravityRunnerTarget {
        private float yDiff;
        private int impactProperty;
        private Map map;

        public void setMap(Map map) {
            this.map = map;
        }

        /// <summary>
        /// At the bottom means in the last row, or with no standing tile further down the same
        /// column. Example: tile height 16 and 20 rows put y 310 in row 19, which counts as the
        /// bottom.
        /// </summary>
        public bool setStandingAtBottom(float x, float y) {
            int ix = (int)(x / map.tileWidth);
            int iy = (int)(y / map.tileHeight);
            if (iy == map.heightInTiles - 1) {
                return true;
            }
            if (isNothingStandableBelow(ix, iy, map)) {
                return true;
            }
            return false;
        }

        private bool isNothingStandableBelow(int xx, int yy, Map map) {
            for (int j = yy + 1; j < map.heightInTiles; j++) {
                if (map.getTilePropertyForStandingLayer(xx, j) == Map.STAND_TILE) {
                    return false;
                }
            }
            return true;
        }

        public int getImpactProperty(float x, float y) {
            int ix = (int)(x / map.tileWidth);
            int iy = (int)(y / map.tileHeight);
            return map.getTilePropertyFor(map.standingLayer, ix, iy);
        }

        public float getYDiff(float y) {
            // Depth inside the current tile: y 37 with tile height 16 gives 37 - 32 = 5.
            return y - (int)(y / map.tileHeight) * map.tileHeight;
        }
    }

}
