/*
 * Shows short texts that float upward and fade, either strings stored by index or numbers. A fixed
 * number of slots can be shown at once: activate takes the first free slot and drops the request
 * when none is free. handle moves each active text up 0.8 and lowers its alpha by 0.02 per call,
 * freeing it after about 50 calls. draw renders strings with one font and numbers with another.
 */
using com.alrania.engine.font;
using com.alrania.engine.util;

namespace com.alrania.engine.games {

    public class EventTextHandler {
        private string[] eventTexts;
        private EventText[] eventTextData;
        private CharacterIntArray[] eventTextInts;

        /// <summary>
        /// capacity sizes the string table and simultaneous the slot count; each slot gets its own
        /// number buffer.
        /// </summary>
        public EventTextHandler(int capacity, int simultaneous) {
            eventTextData = new EventText[simultaneous];
            eventTextInts = new CharacterIntArray[simultaneous];
            for (int i = 0; i < eventTextData.Length; i++) {
                eventTextData[i] = new EventText();
                eventTextInts[i] = new CharacterIntArray(5);
            }
            eventTexts = new string[capacity];
        }

        public void addText(int index, string text) {
            eventTexts[index] = text;
        }

        public void activate(Engine e, int index, float x, float y) {
            activate(e, index, -1, x, y, false);
        }

        /// <summary>
        /// Number variant: no table index (-1), with the score passed as the value to show.
        /// </summary>
        public void activate(Engine e, float x, float y, int score) {
            activate(e, -1, score, x, y, true);
        }

        /// <summary>
        /// text is the number to show when integer is true and is ignored otherwise. x is centred
        /// by subtracting half the drawn width, so width 40 at x 100 starts at 80. Nothing happens
        /// when every slot is busy.
        /// </summary>
        public void activate(Engine e, int index, int text, float x, float y, bool integer) {
            for (int i = 0; i < eventTextData.Length; i++) {
                if (!eventTextData[i].active) {
                    eventTextData[i].active = true;
                    eventTextData[i].textIndex = index;
                    eventTextData[i].y = y;
                    eventTextData[i].scale = 1;
                    eventTextData[i].alpha = 1;
                    eventTextData[i].integer = integer;
                    if (integer) {
                        // Clears the slot's previous number before the new one is added.
                        eventTextInts[i].reset();
                        eventTextInts[i].add(text);
                        eventTextData[i].x = x - e.getFontCollection().getFont("font1616.png").getWidth(eventTextInts[i])
                                / 2;
                    } else {
                        eventTextData[i].x = x - e.getFontCollection().getFont("font.png").getWidth(
                                eventTexts[index])
                                / 2;
                    }
                    return;
                }
            }
        }

        public void handle(Engine e) {
            for (int i = 0; i < eventTextData.Length; i++) {
                if (eventTextData[i].active) {
                    eventTextData[i].alpha -= 0.02f;
                    eventTextData[i].y -= 0.8f;
                    // Alpha is clamped at 0 as the slot is freed.
                    if (eventTextData[i].alpha <= 0) {
                        eventTextData[i].alpha = 0;
                        eventTextData[i].active = false;
                    }
                }
            }
        }

        public void draw(Engine e) {
            for (int i = 0; i < eventTextData.Length; i++) {
                if (eventTextData[i].active) {
                    // Number slots draw from their own buffer, because their textIndex is -1 and
                    // must not index the table.
                    if (eventTextData[i].integer) {
                        e.getFontCollection().getFont("font1616.png").drawText((int)eventTextData[i].x,
                                (int)eventTextData[i].y, eventTextInts[i], 0, Font.BLACK, Font.WHITE,
                                eventTextData[i].alpha);
                    } else {
                        e.getFontCollection().getFont("font.png").drawText((int)eventTextData[i].x,
                                (int)eventTextData[i].y, eventTexts[eventTextData[i].textIndex], 0,
                                Font.BLACK, Font.WHITE, eventTextData[i].alpha);
                    }
                }
            }
        }

    }

}
