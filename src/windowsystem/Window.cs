/*
 * A container window that fades in and out and passes update, draw and input calls on to an array
 * of child components. setVisible starts a fade by setting alpha and its direction, and update
 * then steps alpha by 0.05 per call until it clamps; a fade-out that reaches zero clears visible.
 * draw offsets each child by the window's absolute position, plus half the window's size on any
 * axis where the child asks to be centred, and multiplies alpha down the tree. Children are
 * offered input only once the fade-in has finished.
 */
using System;
using com.alrania.engine.util;

namespace com.alrania.engine.windowsystem
{
    //it is a meta class in that it can contain other windows
    public class Window : WindowComponent
    {
        public String name;
        private V2 position;
        private V2 size;
        public WindowBackground background;
        private bool centeredX;
        private bool centeredY;
        private WindowComponent[] children;
        private bool visible;
        private float alpha;
        /// <summary>
        /// +1 while fading in, -1 while fading out; set only by setVisible.
        /// </summary>
        private float alphaDir;

        public Window(int x, int y, WindowComponent[] children)
        {
            position = new V2();
            position.x = x;
            position.y = y;
            size = new V2();
            this.children = children;
        }

        public void update()
        {
            if (!visible)
            {
                return;
            }

            // A fade from 0 takes about 20 updates to pass 1.0, where alpha is clamped and stays
            // while alphaDir is +1.
            alpha += .05f * alphaDir;
            if (alpha > 1.0f)
            {
                alpha = 1.0f;
            }
            if (alpha < 0.0f)
            {
                alpha = 0.0f;
                // Hiding takes effect only here, when a fade-out bottoms out. Until then the
                // window keeps updating and drawing.
                visible = false;
            }

            if (children == null)
            {
                return;
            }
            for (int i = 0; i < children.Length; i++)
            {
                children[i].update();
            }
        }

        public void draw(int x, int y, float a)
        {
            if (!visible)
            {
                return;
            }

            if (background != null)
            {
                // The background gets the absolute corner and the window's own size, with the
                // window's alpha multiplied by the parent's.
                background.draw((int)position.x + x, (int)position.y + y, (int)size.x, (int)size.y, alpha * a);
            }

            if (children != null)
            {
                for (int i = 0; i < children.Length; i++)
                {
                    // Each child is anchored at this window's absolute corner. A centred child is
                    // moved to the middle of that axis: a 300-wide window at x 100 gives cx 250,
                    // and the child then pulls itself back by its own half size.
                    int cx = (int)position.x + x;
                    int cy = (int)position.y + y;
                    if (children[i].isCenteredX())
                    {
                        cx += (int)(size.x / 2.0f);
                    }
                    if (children[i].isCenteredY())
                    {
                        cy += (int)(size.y / 2.0f);
                    }
                    children[i].draw(cx, cy, (alpha * a));
                }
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
            if (!visible)
            {
                return false;
            }
            // Children get no input during any fade. After setVisible(false), the first update
            // already drops alpha to 0.95, which blocks input.
            if (alpha < 1.0f)
            {
                return false;
            }
            if (children == null)
            {
                return false;
            }
            for (int i = 0; i < children.Length; i++)
            {
                // Stops at the first child that reports an action, so at most one child reacts per
                // call.
                if (children[i].checkForInputAction(input0, input1))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Showing restarts the fade from 0, even if the window is already visible. Hiding sets
        /// alpha to 1 and leaves visible true, so the window fades out over the following updates
        /// until update clears visible.
        /// </summary>
        public void setVisible(bool visible)
        {
            if (visible)
            {
                this.visible = true;
                this.alphaDir = 1.0f;
                this.alpha = 0;
            }
            else
            {
                this.alphaDir = -1.0f;
                this.alpha = 1.0f;
            }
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
            return children;
        }

        /// <summary>
        /// Only alpha is zeroed and the children are reset; visible and alphaDir are kept. A window
        /// that is fading in starts again from transparent, while one that is fading out is hidden
        /// on its next update.
        /// </summary>
        public void reset()
        {
            alpha = 0;
            if (children == null)
            {
                return;
            }
            for (int i = 0; i < children.Length; i++)
            {
                children[i].reset();
            }
        }

        public bool isVisible()
        {
            return visible;
        }
    }
}
