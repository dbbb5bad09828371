/*
 * Times gamepad vibration for up to four players. AddRumble stores per-player intensities and
 * creates a Rumble, whose constructor starts the vibration at once. Update advances a shared
 * millisecond clock; when a player's rumble has run longer than its duration, it turns that pad
 * off, or leaves only the right motor on if continuous rumble is active for that player.
 * Initialize must run first, because it allocates the per-player arrays that AddRumble and the
 * continuous-rumble methods index into.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;



namespace AirAssault
{
    public static class RumbleManager
    {
        /// <summary>
        /// Running clock in milliseconds, advanced only by Update. Each new rumble records it as
        /// its start time.
        /// </summary>
        static int currentTime;
        /// <summary>
        /// Holds one pending timed rumble per player; null means none is waiting to expire.
        /// </summary>
        static Rumble playerOne, playerTwo, playerThree, playerFour;
        static bool[] continuousRumble;
        static float[] leftVal, rightVal;

        public static void Initialize()
        {
            continuousRumble = new bool[4];
            leftVal = new float[4];
            rightVal = new float[4];
        }

        public static void AddRumble(int duration, PlayerIndex playerIndex, float leftIntensity, float rightIntensity)
        {
            // PlayerIndex One to Four map to slots 0 to 3 of the arrays.
            leftVal[(int)playerIndex] = leftIntensity;
            rightVal[(int)playerIndex] = rightIntensity;
            // A new Rumble replaces any pending one for that player, so the timer restarts from
            // the current clock.
            switch (playerIndex)
            {
                case PlayerIndex.One:
                    playerOne = new Rumble(duration, playerIndex, leftIntensity, rightIntensity, currentTime);
                    break;
                case PlayerIndex.Two:
                    playerTwo = new Rumble(duration, playerIndex, leftIntensity, rightIntensity, currentTime);
                    break;
                case PlayerIndex.Three:
                    playerThree = new Rumble(duration, playerIndex, leftIntensity, rightIntensity, currentTime);
                    break;
                case PlayerIndex.Four:
                    playerFour = new Rumble(duration, playerIndex, leftIntensity, rightIntensity, currentTime);
                    break;
            }
        }

        public static void Update(GameTime gameTime)
        {
            // Adds the milliseconds component of the frame's elapsed time, which equals the whole
            // frame time for frames shorter than one second.
            currentTime += gameTime.ElapsedGameTime.Milliseconds;
            
            if (playerOne != null)
            {
                // A rumble expires only once elapsed time strictly exceeds its duration. A 500 ms
                // rumble added at clock 1000 still runs at 1500 and is stopped at the first update
                // past it, for example at 1516.
                if (currentTime - playerOne.TimeStarted > playerOne.Duration)
                {
                    // Continuous rumble keeps the right motor at full while the timed left motor
                    // stops. leftVal is cleared so that later continuous-rumble calls do not
                    // restore the expired left intensity.
                    if (continuousRumble[0])
                    {
                        
                        GamePad.SetVibration(PlayerIndex.One, 0.0f, 1.0f);
                    }
                    else
                    {
                        GamePad.SetVibration(PlayerIndex.One, 0.0f, 0.0f);
                    }
                    leftVal[0] = 0.0f;
                    playerOne = null;
                }
            }
            if (playerTwo != null)
            {
                if (currentTime - playerTwo.TimeStarted > playerTwo.Duration)
                {
                    if (continuousRumble[1])
                    {
                        GamePad.SetVibration(PlayerIndex.Two, 0.0f, 1.0f);
                    }
                    else
                    {
                        GamePad.SetVibration(PlayerIndex.Two, 0.0f, 0.0f);
                    }
                    leftVal[1] = 0.0f;
                    playerTwo = null;
                }
            }
            if (playerThree != null)
            {
                if (currentTime - playerThree.TimeStarted > playerThree.Duration)
                {
                    if (continuousRumble[2])
                    {
                        GamePad.SetVibration(PlayerIndex.Three, 0.0f, 1.0f);
                    }
                    else
                    {
                        GamePad.SetVibration(PlayerIndex.Three, 0.0f, 0.0f);
                    }
                    leftVal[2] = 0.0f;
                    playerThree = null;
                }
            }
            if (playerFour != null)
            {
                if (currentTime - playerFour.TimeStarted > playerFour.Duration)
                {
                    if (continuousRumble[3])
                    {
                        GamePad.SetVibration(PlayerIndex.Four, 0.0f, 1.0f);
                    }
                    else
                    {
                        GamePad.SetVibration(PlayerIndex.Four, 0.0f, 0.0f);
                    }
                    leftVal[3] = 0.0f;
                    playerFour = null;
                }
            }
        }

        /// <summary>
        /// Only sets the pads to zero; continuous flags and pending rumbles are kept. A later
        /// Update that expires a pending rumble can therefore switch the right motor back on.
        /// </summary>
        public static void StopAllRumbling()
        {
            GamePad.SetVibration(PlayerIndex.One, 0.0f, 0.0f);
            GamePad.SetVibration(PlayerIndex.Two, 0.0f, 0.0f);
            GamePad.SetVibration(PlayerIndex.Three, 0.0f, 0.0f);
            GamePad.SetVibration(PlayerIndex.Four, 0.0f, 0.0f);
        }

        public static void ActivateContinousRumble(PlayerIndex index)
        {
            continuousRumble[(int)index] = true;
            // Reapplies the stored left intensity so the left motor of a running timed rumble
            // keeps going while the right motor goes to full.
            GamePad.SetVibration(index, leftVal[(int)index], 1.0f);
            rightVal[(int)index] = 1.0f;
            
        }

        public static void DeactivateContinousRumber(PlayerIndex index)
        {
            continuousRumble[(int)index] = false;
            // Keeps the left motor at its stored value and stops only the right one.
            GamePad.SetVibration(index, leftVal[(int)index], 0.0f);
            rightVal[(int)index] = 0.0f;

        }
    }

    /// <summary>
    /// Holds the timing and intensities of one timed rumble. RumbleManager reads Duration and
    /// TimeStarted to decide when it expires.
    /// </summary>
    public class Rumble
    {
        int time;
        PlayerIndex player;
        float leftVal, rightVal;
        int timeStarted;

        public int Duration
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
            }
        }

        public PlayerIndex PlayerIndex
        {
            get
            {
                return player;
            }
            set
            {
                player = value;
            }

        }

        public float LeftVal
        {
            get
            {
                return leftVal;
            }
            set
            {
                leftVal = value;
            }
        }

        public float RightVal
        {
            get
            {
                return rightVal;
            }
            set
            {
                rightVal = value;
            }
        }

        public int TimeStarted
        {
            get
            {
                return timeStarted;
            }
            set
            {
                timeStarted = value;
            }
        }

        public Rumble(int duration, PlayerIndex playerIndex, float leftIntensity, float rightIntensity, int timeCreated)
        {
            time = duration;
            player = playerIndex;
            leftVal = leftIntensity;
            rightVal = rightIntensity;
            timeStarted = timeCreated;
            // Constructing a Rumble starts the vibration immediately.
            GamePad.SetVibration(playerIndex, leftIntensity, rightIntensity);
        }
    }
}
