/*
 * Draws a static line of text, optionally over a background, as a child of a window. It never
 * takes input, and update and reset do nothing, so it changes only through its setters. draw
 * places the text either at its own offset from the parent's anchor or centred on that anchor. It
 * also passes the component's width, counted in font characters, to the font.
 */
using System;
using com.alrania.engine.util;
using com.alrania.engine.font;

namespace com.alrania.engine.windowsystem
{
    public class WindowText : WindowComponent
    {
        public WindowBackground background;
        public Font font;
        public String text;
        V2 position;
        V2 size;
        public bool bold;
        private bool centeredX;
        private bool centeredY;
        private bool visible = true;

        public WindowText(String text, Font font, bool bold)
        {
            this.font = font;
            this.text = text;
            this.bold = bold;
            this.position = new V2();
            this.size = new V2();

        }

        public void update()
        {
            if (!visible) return;

        }

        public void draw(int x, int y, float alpha)
        {
            if (!visible)
            {
                return;
            }
            if (background != null)
            {
                // The background always sits at position plus anchor, even when the text is
                // centred, so with centring on, the background and the text can land in different
                // places.
                background.draw((int)position.x + x, (int)position.y + y, (int)size.x, (int)size.y, alpha);
            }
            int xpos = x;
            int ypos = y;
            if (centeredX)
            {
                // Horizontal centring uses the string length times font.characterWidth rather than
                // the set width: 10 characters at 8 pixels move the text 40 pixels left of the
                // anchor.
                xpos -= (text.Length * font.characterWidth) / 2;
            }
            else
            {
                xpos += (int)position.x;
            }
            if (centeredY)
            {
                // Vertical centring uses half the set height instead, so a height of 30 moves the
                // text up 15.
                ypos -= (int)(size.y / 2.0f);
            }
            else
            {
                ypos += (int)position.y;
            }

            // The width in characters is an integer quotient: width 200 with 8-pixel characters
            // gives 25, and any remainder is dropped.
            font.drawText(xpos, ypos, text, 1, (int)size.x/font.characterWidth, bold, alpha);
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
            //windowtexts never capture input.
            return false;
        }

        public void setVisible(bool visible)
        {
            // A plain flag with no fade; any fading comes from the parent window's alpha.
            this.visible = visible;
        }


        public void setFocus(bool focus)
        {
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
