/*
 * Turns the raw held-button state from an input adapter into per-frame button flags for the window
 * system. update must run once per frame before the flags are read. The button array records
 * whether each button is held, and buttonUnrepeat is true only on the first frame a button is seen
 * held, giving one event per physical press. getFirstPressedUnrepeatButton reports the
 * lowest-numbered newly pressed button, which is how buttons pick up input.
 */
using com.alrania.engine.adapters;

namespace com.alrania.engine.windowsystem
{
    public class WindowInputHelper
    {
        public const int NONE = -1;
        public const int UP = 0;
        public const int DOWN = 1;
        public const int LEFT = 2;
        public const int RIGHT = 3;
        public const int FIRE_1 = 4;
        public const int FIRE_2 = 5;
        public const int START = 6;
        public const int BACK = 7;
        public const int FIRE_3 = 8;


        /// <summary>
        /// OK and CANCEL share the values of FIRE_1 and FIRE_2 (4 and 5), so a listener comparing
        /// against OK reacts to fire button 1.
        /// </summary>
        public const int OK = 4;
        public const int CANCEL = 5;
        /// <summary>
        /// Sizes both arrays, so UP through FIRE_3 (0 to 8) are valid indexes; NONE (-1) throws if
        /// passed to isPressed or isPressedUnrepeated.
        /// </summary>
        private const int NUM_BUTTONS = 9;

        /// <summary>
        /// True while the adapter reports the button held, as of the last update.
        /// </summary>
        public bool[] button;
        /// <summary>
        /// True only in the frame a press begins.
        /// </summary>
        public bool[] buttonUnrepeat;
        InputAdapter input;

        public WindowInputHelper(InputAdapter inputAdapter)
        {
            this.input = inputAdapter;
            this.button = new bool[NUM_BUTTONS];
            this.buttonUnrepeat = new bool[NUM_BUTTONS];
        }

        /// <summary>
        /// Scans in constant order, so when several buttons are newly pressed in one frame the
        /// lowest index wins. For example, UP beats FIRE_1, and the other presses are not reported
        /// by this method.
        /// </summary>
        public int getFirstPressedUnrepeatButton()
        {
            for (int i = 0; i < NUM_BUTTONS; i++)
            {
                if (buttonUnrepeat[i])
                {
                    return i;
                }
            }
            return NONE;
        }

        public bool isPressedUnrepeated(int buttonName)
        {
            // buttonName must be 0 to 8, and the result is only as fresh as the last update call.
            return buttonUnrepeat[buttonName];
        }

        public bool isPressed(int buttonName)
        {
            return button[buttonName];
        }

        /**
        * This is called prior to accessing buttonUnrepeat, it simulates keydown events.
        */
        public void update()
        {
            if (input.getLeftButton())
            {
                // Each button follows the same edge detection: while it is held, the unrepeat flag
                // is cleared and set again only if the button was not held last frame. Held for
                // three frames gives true, false, false; releasing it and holding it again gives
                // true once more.
                buttonUnrepeat[LEFT] = false;
                if (!button[LEFT])
                {
                    buttonUnrepeat[LEFT] = true;
                    button[LEFT] = true;
                }
            }
            else
            {
                // Releasing clears both flags, so the next press is reported again.
                button[LEFT] = false;
                buttonUnrepeat[LEFT] = false;
            }

            if (input.getRightButton())
            {
                buttonUnrepeat[RIGHT] = false;
                if (!button[RIGHT])
                {
                    buttonUnrepeat[RIGHT] = true;
                    button[RIGHT] = true;
                }
            }
            else
            {
                button[RIGHT] = false;
                buttonUnrepeat[RIGHT] = false;
            }
            if (input.getUpButton())
            {
                buttonUnrepeat[UP] = false;
                if (!button[UP])
                {
                    buttonUnrepeat[UP] = true;
                    button[UP] = true;
                }
            }
            else
            {
                button[UP] = false;
                buttonUnrepeat[UP] = false;
            }
            if (input.getDownButton())
            {
                buttonUnrepeat[DOWN] = false;
                if (!button[DOWN])
                {
                    buttonUnrepeat[DOWN] = true;
                    button[DOWN] = true;
                }
            }
            else
            {
                button[DOWN] = false;
                buttonUnrepeat[DOWN] = false;
            }
            if (input.getFireButton1())
            {
                buttonUnrepeat[FIRE_1] = false;

                if (!button[FIRE_1])
                {
                    buttonUnrepeat[FIRE_1] = true;
                    button[FIRE_1] = true;
                }
            }
            else
            {
                buttonUnrepeat[FIRE_1] = false;
                button[FIRE_1] = false;

            }
            if (input.getFireButton2())
            {
                buttonUnrepeat[FIRE_2] = false;

                if (!button[FIRE_2])
                {
                    buttonUnrepeat[FIRE_2] = true;
                    button[FIRE_2] = true;
                }
            }
            else
            {
                buttonUnrepeat[FIRE_2] = false;
                button[FIRE_2] = false;

            }
            if (input.getStartButton())
            {
                buttonUnrepeat[START] = false;

                if (!button[START])
                {
                    buttonUnrepeat[START] = true;
                    button[START] = true;
                }
            }
            else
            {
                buttonUnrepeat[START] = false;
                button[START] = false;

            }
            if (input.getBackButton())
            {
                buttonUnrepeat[BACK] = false;

                if (!button[BACK])
                {
                    buttonUnrepeat[BACK] = true;
                    button[BACK] = true;
                }
            }
            else
            {
                buttonUnrepeat[BACK] = false;
                button[BACK] = false;

            }
            if (input.getFireButton3())
            {
                buttonUnrepeat[FIRE_3] = false;

                if (!button[FIRE_3])
                {
                    buttonUnrepeat[FIRE_3] = true;
                    button[FIRE_3] = true;
                }
            }
            else
            {
                buttonUnrepeat[FIRE_3] = false;
                button[FIRE_3] = false;

            }

        }
    }
}
