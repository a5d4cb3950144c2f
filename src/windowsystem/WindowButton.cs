/*
 * A text button that reports presses to a listener and shows focus with a pulsing colour. While
 * the button is focused, checkForInputAction takes the first newly pressed button from controller
 * 0, or else from controller 1, and hands it with the controller index to the listener's
 * gotPressed; the listener decides what the press means. update pulses the green channel of the
 * flash colour, and draw uses that colour for the label only while the button is focused. The
 * action and parameter strings are stored for the listener to read.
 */
using System;
using com.alrania.engine.util;
using com.alrania.engine.font;
namespace com.alrania.engine.windowsystem
{
    public class WindowButton : WindowComponent
    {

        private WindowActionListener listener;
        public WindowBackground background;
        public Font font;
        public String label;
        V2 position;
        V2 size;
        private bool centeredX;
        private bool centeredY;
        private bool visible = true;
        private bool inputFocused;
        public String groupName;
        public String action;
        public String parameter;
        /// <summary>
        /// The green channel steps by 1/30 per update between 0 and greenMax, so one rise or fall
        /// takes about 24 updates (0.8 * 30).
        /// </summary>
        private float greenDir = 1.0f / 30.0f;
        private float greenMax = 0.80f;
        EngineColor flash = new EngineColor();
        
        public WindowButton(String label, WindowActionListener listener, Font font, String action, String parameter)
        {
            this.position = new V2();
            this.size = new V2();
            // The listener must be non-null, because setFocus calls it unconditionally.
            this.listener = listener;
            this.font = font;
            this.label = label;
            // The measured label size is only a default; the loader calls setSize right after
            // construction, which replaces it.
            this.size.x = font.getWidth(label);
            this.size.y = font.getHeight(label);
            this.action = action;
            this.parameter = parameter;
        }

        public void update()
        {
            if (!visible)
            {
                return;
            }
            // Bounce: when g overshoots a limit it is clamped and the step changes sign, so the
            // pulse keeps running even while the button is unfocused.
            flash.g += greenDir;
            if (flash.g > greenMax)
            {
                flash.g = greenMax;
                greenDir *= -1;
            }
            if (flash.g < 0.0f)
            {
                flash.g = 0.0f;
                greenDir *= -1;
            }
        }

        public void draw(int x, int y, float alpha)
        {
            if (!visible)
            {
                return;
            }
            // When centered, the text and its background are pulled back by half the size from the
            // anchor the parent passed in, and position is ignored on that axis. Otherwise position
            // is added.
            int xpos = x;
            int ypos = y;
            if (centeredX)
            {
                xpos -= (int)(size.x / 2.0f);
            }
            else
            {
                xpos += (int)position.x;
            }
            if (centeredY)
            {
                ypos -= (int)(size.y / 2.0f);
            }
            else
            {
                ypos += (int)position.y;
            }
            if (background != null)
            {
                background.draw(xpos, ypos, (int)size.x, (int)size.y, alpha);
            }
            // A focused button draws with style 3 and the pulsing colour; an unfocused one uses
            // style 1 and black.
            if (inputFocused)
            {
                font.drawText(xpos, ypos, label, 3, flash, Font.WHITE, alpha);
            }
            else
            {
                font.drawText(xpos, ypos, label, 1, Font.BLACK, Font.WHITE, alpha);
            }
        }

        public void setPosition(int x, int y)
        {
            this.position.x = x;
            this.position.y = y;
        }

        public void setBackground(WindowBackground background)
        {
            this.background = background;
        }

        public void setSize(int w, int h)
        {
            this.size.x = w;
            this.size.y = h;
        }

        public bool isCenteredX()
        {
            return centeredX;
        }

        public bool isCenteredY()
        {
            return centeredY;
        }

        public bool checkForInputAction(WindowInputHelper input0, WindowInputHelper input1)
        {
            bool actionFired = false;
            if (!visible)
            {
                return actionFired;
            }
            if (inputFocused)
            {
                // Both controllers are polled, and controller 0 wins if both pressed something in
                // the same frame. Any button counts, not only OK, because the listener tells them
                // apart.
                int inputAction = input0.getFirstPressedUnrepeatButton();
                int inputAction1 = input1.getFirstPressedUnrepeatButton();
                if (inputAction != WindowInputHelper.NONE)
                {
                    listener.gotPressed(this, inputAction, 0);
                    actionFired = true;
                }
                else if (inputAction1 != WindowInputHelper.NONE)
                {
                    listener.gotPressed(this, inputAction1, 1);
                    actionFired = true;
                }
            }
            return actionFired;
        }

        public void setVisible(bool visible)
        {
            this.visible = visible;
        }


        public void setFocus(bool focus)
        {
            // Every focus change, true or false, notifies the listener. WindowsFocusGroup.setFocus
            // calls this with false on every member before focusing one.
            this.inputFocused = focus;
            this.listener.gotFocused(this);
        }

        public V2 getPosition()
        {
            return position;
        }

        public V2 getSize()
        {
            return size;
        }

        public void setCenteredX(bool c)
        {
            this.centeredX = c;
        }

        public void setCenteredY(bool c)
        {
            this.centeredY = c;
        }
        //if a WindowButton has children it is probably wrong.
        public WindowComponent[] getChildren()
        {
            return null;
        }

        public void reset()
        {
        }

        public bool isVisible()
        {
            return visible;
        }
    }
}
