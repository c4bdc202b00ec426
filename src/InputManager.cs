/*
 * Holds controller state as public flags for the four directions in three variants, the face and
 * shoulder buttons, both triggers and start, plus two stick vectors. Reset clears every flag and
 * vector but leaves the left-stick timers alone; ResetLeftStick restores those timers separately.
 * The timers grow through UpdateLeftStickLastMoved and are tested against leftStickDelay by
 * CompareLeftStickDelay, which throttles repeated left-stick steps. InputManagerStatic keeps a
 * global offset split into a starting part and a current part, summed by GetFinalOffset.
 */
using Microsoft.Xna.Framework;

namespace MyCatVsZombies
{
    public class InputManager
    {

        public void Reset()
        {
            rsCAP = Vector2.Zero;
            lsCAP = Vector2.Zero;

            upPressed = false;
            downPressed = false;
            rightPressed = false;
            leftPressed = false;

            upPressedPlayer = false;
            downPressedPlayer = false;
            rightPressedPlayer = false;
            leftPressedPlayer = false;

            APressed = false;
            BPressed = false;
            XPressed = false;
            YPressed = false;
            RBPressed = false;
            LBPressed = false;

            upPressedB = false;
            downPressedB = false;
            rightPressedB = false;
            leftPressedB = false;

            RTDown = false;
            LTDown = false;
            startPressed = false;
        }


        public void ResetLeftStick()
        {
            // Sets all four timers to 1, which is above the .3 delay. The next
            // CompareLeftStickDelay call for any direction therefore returns true at once.
            leftStickUpLastMoved = leftStickRightLastMoved = leftStickDownLastMoved = leftStickLeftLastMoved = 1;
        }

        /// <summary>
        /// Adds the same elapsed amount to all four timers at once, so a direction's timer only
        /// starts over when other code sets it back.
        /// </summary>
        public void UpdateLeftStickLastMoved(float gameTime)
        {
            leftStickUpLastMoved += gameTime;
            leftStickRightLastMoved += gameTime;
            leftStickDownLastMoved += gameTime;
            leftStickLeftLastMoved += gameTime;
        }


        public bool CompareLeftStickDelay(float lastMoved)
        {
            bool val = false;
            // The test is strictly greater: with the delay at .3, a timer at exactly .3 returns
            // false, while one at .31 returns true.
            if (lastMoved > leftStickDelay)
            {
                val = true;
            }
            else
            {
                val = false;
            }

            return val;
        }



        public bool upPressed = false;
        public bool downPressed = false;
        public bool rightPressed = false;
        public bool leftPressed = false;

        public bool upPressedPlayer = false;
        public bool downPressedPlayer = false;
        public bool rightPressedPlayer = false;
        public bool leftPressedPlayer = false;

        public bool upPressedB = false;
        public bool downPressedB = false;
        public bool rightPressedB = false;
        public bool leftPressedB = false;

        public bool APressed = false;
        public bool BPressed = false;
        public bool XPressed = false;
        public bool YPressed = false;
        public bool RBPressed = false;
        public bool LBPressed = false;

        public bool RTDown = false;
        public bool LTDown = false;
        public bool startPressed = false;

        public float leftStickDeadZone = .075f;
        public float leftStickDelay = .3f;
        public float leftStickUpLastMoved = 1;
        public float leftStickRightLastMoved = 1;
        public float leftStickDownLastMoved = 1;
        public float leftStickLeftLastMoved = 1;


        public Vector2 rsCAP = Vector2.Zero;
        public Vector2 lsCAP = Vector2.Zero;


    }






    // global variabled related to offset determined by analog input

    public class InputManagerStatic
    {
        // determine a common offset between all characters, by playing around,
        // the staring offset can be variable  (global for all characters)
        // you can also determine a global offset through joystick/keyboard iput
        // this would be added to all objects for a screen panning effect
        public static Vector2 globalStartingOffset = new Vector2(0, 0);

        public static Vector2 globalCurrentOffset = new Vector2(0, 0);


        public static float globalOffsetXReset = -1280f;

        /// <summary>
        /// Adds the two parts component-wise; for example, (0, 0) plus (-1280, 0) gives (-1280, 0).
        /// </summary>
        public static Vector2 GetFinalOffset()
        {
            return globalStartingOffset + globalCurrentOffset;
        }

    }
} //end namespace;
