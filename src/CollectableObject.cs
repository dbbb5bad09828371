/*
 * Simulates coins that fly from a spawn point, fall under gravity, bounce once off the floor and
 * then come to rest on per-column stacks. All coins share the static coinFloorHeight array.
 * Initialize must allocate it before any coin lands, and ResetCoinHeights zeroes it and the
 * draw-layer counter between games. Each frame Update moves a traveling coin, and its second floor
 * contact stops it and calls LogStackAddition, which picks a column with GetStackBinNumber, raises
 * that column's count and places the coin on top. Draw switches to the on-side texture once the
 * coin has stopped.
 */
#region Using Statements
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace AirAssault
{
    class CollectableObject
    {
        static int CoinSize = 32;
        static int CoinThickness = 6;
        static int WorldFloor = 640;
        static float Gravity = 0.3f;
        static float Friction = 0.99f;
        static float LayerCounter;

        /// <summary>
        /// Count of coins resting in each CoinSize-wide column, indexed by GetStackBinNumber and
        /// shared by every coin.
        /// </summary>
        static int[] coinFloorHeight;

        int currentTime = 0;
        int lastTime = 0;
        int anim = 0;

        bool isTraveling = false;
        bool hasBounced = false;

        Vector2 pos = Vector2.Zero;
        float rot = 0;
        Vector2 vel = Vector2.Zero;
        Vector2 targetDestination = Vector2.Zero;
        PlayerIndex belongsToPlayer;
        Vector2 size;

        float layer;
        Vector2 origin;

        public static void Initialize()
        {
            // One bin per CoinSize column plus one, so rounding x up at the right edge still lands
            // in range; a width of 1280 gives 1280 / 32 + 1 = 41 bins, indices 0 to 40.
            int numberOfBins = Game1.ScreenWidth / CoinSize + 1;

            coinFloorHeight = new int[numberOfBins];
        }

        public static void ResetCoinHeights()
        {
            LayerCounter = 0;
            // The null check lets a reset run before Initialize has allocated the array.
            if (coinFloorHeight != null)
            {
                for (int i = 0; i < coinFloorHeight.Length; i++)
                {
                    coinFloorHeight[i] = 0;
                }
            }
        }

        /// <summary>
        /// Rounds x / CoinSize to the nearest column by comparing the truncated and half-up
        /// candidates; for x = 50, 1.5625 gives candidates 1 and 2, and 2 is closer, so bin 2. An
        /// exact tie such as x = 48 (1.5) keeps the truncated value 1 because the comparison is
        /// strict.
        /// </summary>
        public static int GetStackBinNumber(float xPos)
        {
            float testVal = xPos / CoinSize;

            int floorValue = (int)(testVal);
            int roundValue = (int)(testVal + 0.5f);

            if (Math.Abs(roundValue - testVal) < Math.Abs(floorValue - testVal))
            {
                return roundValue;
            }
            else
            {
                return floorValue;
            }
        }

        public Vector2 Pos
        {
            get
            {
                return pos;
            }

            set
            {
                pos = value;
            }
        }

        public float Rot
        {
            get
            {
                return rot;
            }

            set
            {
                rot = value;
            }
        }

        public Vector2 Vel
        {
            get
            {
                return vel;
            }

            set
            {
                vel = value;
            }
        }

        /// <summary>
        /// Reads and writes the same flag Update uses to remember the first bounce, so setting it
        /// true on a traveling coin makes its next floor contact the one that stops it.
        /// </summary>
        public bool IsCollected
        {
            get
            {
                return hasBounced;
            }

            set
            {
                hasBounced = value;
            }
        }

        public Vector2 TargetDestination
        {
            get
            {
                return targetDestination;
            }

            set
            {
                targetDestination = value;
            }
        }

        public PlayerIndex BelongsToPlayer
        {
            get
            {
                return belongsToPlayer;
            }

            set
            {
                belongsToPlayer = value;
            }
        }

        public CollectableObject(Vector2 position)
        {
            isTraveling = true;
            pos = position;
            rot = GameHelpers.GenerateRandomAngle();
            // Horizontal speed is Next(-30, 30) / 10, so -3.0 to 2.9 pixels per frame, with a
            // small downward start.
            vel = new Vector2(Game1.randomNumber.Next(-30, 30) / 10f, 0.1f);
            size = new Vector2(CoinSize, CoinSize);
            // Origin is given in texture pixels, not in the 32x32 destination size, so rotation
            // pivots on that texture point.
            origin = new Vector2(32f, 32f);
            // Each new coin gets a slightly smaller layer so later coins draw in a consistent
            // order. ResetCoinHeights starts the counter again for each game.
            layer = 0.49f - LayerCounter;
            LayerCounter += 0.0001f;
        }

        public void Update(GameTime gameTime)
        {
            // anim steps once each time more than 95 ms of game time has passed since the last
            // step.
            currentTime += gameTime.ElapsedGameTime.Milliseconds;

            if (currentTime - lastTime > 95)
            {
                lastTime = currentTime;
                anim++;
            }

            if (isTraveling)
            {
                pos += vel;
                rot += 0.1f;

                // Thickness is zero, so the bounce plane is exactly WorldFloor; the stacked height
                // is applied later by LogStackAddition.
                int thickness = 0;

                // The first floor contact reflects vertical speed and marks the bounce; the second
                // zeroes velocity, stacks the coin and returns before the wall checks and gravity
                // run.
                if (pos.Y > WorldFloor - thickness)
                {
                    pos.Y = WorldFloor - thickness;
                    vel.Y *= -1;

                    if (hasBounced == false)
                    {
                        hasBounced = true;
                    }
                    else
                    {
                        vel = Vector2.Zero;
                        isTraveling = false;
                        LogStackAddition();
                        return;
                    }
                }

                if (pos.X > Game1.ScreenWidth)
                {
                    pos.X = Game1.ScreenWidth;
                    vel.X *= -1;
                }

                if (pos.X < 0)
                {
                    pos.X = 0;
                    vel.X *= -1;
                }

                // Gravity is added before friction scales the whole vector, so a coin falling at
                // 2.0 ends the frame at (2.0 + 0.3) * 0.99 = 2.277.
                vel += new Vector2(0, Gravity);
                vel *= Friction;
            }
        }

        public void Draw(SpriteBatch spriteBatch, SpriteFont font)
        {
            if (isTraveling)
            {

                spriteBatch.Draw(Game1.currencyTexture,
                            new Rectangle((int)pos.X, (int)pos.Y, (int)size.X, (int)size.Y),
                            null,
                            Color.White, rot, origin, SpriteEffects.None, layer);
            }
            else
            {
                // Landed coins use the on-side texture; LogStackAddition has already zeroed rot.
                spriteBatch.Draw(Game1.currencyOnSideTexture,
                            new Rectangle((int)pos.X, (int)pos.Y, (int)size.X, (int)size.Y),
                            null,
                            Color.White, rot, origin, SpriteEffects.None, layer);
            }
        }

        /// <summary>
        /// Circle overlap test using half the coin width (16) as the coin's radius; touching
        /// exactly at the summed radii does not count.
        /// </summary>
        public bool HasThisCollided(Vector2 objPos, float objRadius)
        {
            float distaceApart = Vector2.Distance(objPos, pos);

            if (distaceApart < (objRadius + size.X / 2f))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Puts the coin on its column's stack, so the third coin in a bin sits at 640 - 3 * 6 =
        /// 622. Requires Initialize to have run.
        /// </summary>
        public void LogStackAddition()
        {
            int binNumber = GetStackBinNumber(pos.X);

            coinFloorHeight[binNumber]++;

            pos.Y = WorldFloor - (coinFloorHeight[binNumber] * CoinThickness);
            rot = 0;


        }
    }
}
