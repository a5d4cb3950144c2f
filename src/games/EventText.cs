/*
 * State for one floating text slot: position, scale and fade, plus a text-table index or a flag
 * that marks it as a number.
 */
namespace com.alrania.engine.games {

    public class EventText {
        public bool active;
        public int textIndex;
        public bool integer;
        public float x;
        public float y;
        public float scale;
        public float alpha;
    }

}
