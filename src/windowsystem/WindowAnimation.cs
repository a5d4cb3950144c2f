/*
 * Wraps an animated object so it can sit among window components, with an optional start delay.
 * The constructor builds its own frame interpolator and runner state, set to one animation. update
 * counts the delay down and then advances the animation on every call, and draw renders only after
 * the delay has run out. The size, centring, focus, background and visibility setters do nothing,
 * and the component never takes input.
 */
using System;
using com.alrania.engine.util;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.gameobject;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject.animation.interpolations;

namespace com.alrania.engine.windowsystem
{
    /**
     * this is just a holder class for an animated object that can be draw inside of a window system class.
     */
    public class WindowAnimation : WindowComponent
    {

        public String objectName;
        V2 position;
        AnimatedObject animatedObject;
        FrameInterpolator frameInterpolator;
        V2 mirrored;
        AnimationRunnerVariables animationRunnerVariables;
        V2 scale;
        V2 size;
        public int delay = 0;
        /// <summary>
        /// Counts down from delay, and the animation starts once it reaches 0. A delay of 3 makes
        /// animation and drawing begin on the third update; a negative delay never reaches 0, so
        /// the animation is never shown.
        /// </summary>
        int delayCounter;
        public int animationNumber;

        public WindowAnimation(AnimatedObject animatedObject, InterpolationCollection interpolationCollection, String objectName, int delay, int animationNumber)
        {
            this.delay = delay;
            this.objectName = objectName;
            this.animatedObject = animatedObject;
            this.animationNumber = animationNumber;

            this.mirrored = new V2(1, 1);
            this.scale = new V2(1, 1);
            this.position = new V2();
            this.size = new V2();
            this.frameInterpolator = new FrameInterpolator(interpolationCollection);
            this.animationRunnerVariables = new AnimationRunnerVariables();
            // Clearing before setAnimation starts the runner state at the beginning of the chosen
            // animation; reset repeats the same two calls.
            this.animationRunnerVariables.clear();
            this.animationRunnerVariables.setAnimation(animationNumber);

            this.delayCounter = delay;
        }

        public bool checkForInputAction(WindowInputHelper input, WindowInputHelper input1)
        {
            return false;
        }

        public void draw(int x, int y, float alpha)
        {
            if (delayCounter == 0)
            {
                // alpha arrives already multiplied by the window's fade, and the component's own
                // position is added to the parent's anchor; scale and mirror stay (1,1).
                animatedObject.draw(x + position.x,  y + position.y, 0.0f, scale, animationRunnerVariables, mirrored, frameInterpolator, 1, 1, 1, alpha, false, 5.0f);
            }
        }

        public void update() {
            if (delayCounter > 0)
            {
                delayCounter--;
            }
            if (delayCounter == 0)
            {
                animatedObject.update(animationRunnerVariables);
            }
        }

        public WindowComponent[] getChildren()
        {
            return null;
        }

        public V2 getPosition()
        {
            return position;
        }

        public V2 getSize() {

            return size;
        }

        public bool isCenteredX() {

            return false;
        }

        public bool isCenteredY() {

            return false;
        }

        public void setBackground(WindowBackground background) {

        }

        public void setCenteredX(bool c) {

        }

        public void setCenteredY(bool c) {

        }

        public void setFocus(bool focus) {

        }

        public void setPosition(int x, int y) {
            this.position.x = x;
            this.position.y = y;
        }

        public void setSize(int w, int h) {

        }

        public void setVisible(bool visible) {

        }

        /// <summary>
        /// Restarts both the animation and the delay. Because showWindow resets a window before
        /// showing it, the animation plays from the start after the same delay each time its window
        /// appears.
        /// </summary>
        public void reset()
        {
            this.animationRunnerVariables.clear();
            this.animationRunnerVariables.setAnimation(animationNumber);
            this.delayCounter = delay;
        }

        public bool isVisible()
        {
            return true;
        }
    }
}
