/*
 * Models one player's projectile. The constructor turns a position and an angle into a fixed
 * starting velocity and plays a shot sound panned by position. Each Update then moves the shot and
 * speeds it up. The shot flags itself lost once it is far off screen, and flags itself exploded
 * when HasCollided finds an overlap. Callers read IsLost and IsExploded afterwards.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AirAssault
{
    public class BlasterShot
    {
        private Vector2 pos;
        private float hitRadius;

        private Point size;
        private Vector2 vel;
        private float rot;

        private PlayerIndex gamerIndex;         // which gamer fired this shot

        private float speed;

        private bool isExploded;
        private bool isLost;

        public BlasterShot(float x, float y, PlayerIndex index, float rotation)
        {
            rot = rotation;
            pos = new Vector2(x, y);
            gamerIndex = index;

            size = new Point(40, 32);
            hitRadius = 10;

            speed = 30;
            vel = Vector2.Zero;
            // Velocity comes from the rotation in radians: rot 0 gives (30, 0) and rot pi/2 gives
            // (0, 30).
            vel.X = speed * (float)Math.Cos(rot);
            vel.Y = speed * (float)Math.Sin(rot);

            // play the sound
            Game1.pewSound.Play(1, 0, GameHelpers.GetPanValue(pos));
        }

        public void Update(GameTime gameTime)
        {
            // Movement is per Update call and does not scale with elapsed time.
            pos += vel;
            // Velocity compounds by 2% after each move, so the steps are 30, then 30.6, then
            // 31.212, and speed keeps growing.
            vel += (vel * 0.02f);

            // The shot is only flagged lost past a 3000 pixel margin beyond any screen edge.
            if (pos.X > Game1.ScreenWidth + 3000 ||
                pos.X < -3000 ||
                pos.Y < -3000 ||
                pos.Y > Game1.ScreenHeight + 3000)
                {
                    this.isLost = true;
                }
        }

        public void Draw(SpriteBatch spriteBatch, Texture2D laserTex)
        {
            // Draws a 40x32 rectangle at pos, rotated by rot about origin (64, 64) in texture
            // pixels, at layer depth .4.
            spriteBatch.Draw(laserTex,
                new Rectangle((int)pos.X, (int)pos.Y, size.X, size.Y),
                null,
                Color.White,
                rot,
                new Vector2(64, 64),
                SpriteEffects.None,
                .4f);
        }

        /// <summary>
        /// Checks for a collision against an object given its position and radius (both pixels), assumes centered position
        /// </summary>
        /// <param name="objPos"></param>
        /// <param name="objRadius"></param>
        /// <returns>Returns a bool of if it collided</returns>
        public bool HasCollided(Vector2 objPos, float objRadius)
        {
            
            float dist = Vector2.Distance(pos, objPos);
            // Circle test with a strict comparison: with hitRadius 10 and objRadius 20, the shot
            // hits when the centres are under 30 apart, not at exactly 30. A miss leaves
            // isExploded unchanged.
            if (dist < hitRadius + objRadius)
            {
                isExploded = true;
                return true;
            }
            return false;
        }

        #region Accessors
        public Vector2 Pos
        {
            get { return pos; }
            set { pos = value; }
        }

        public float HitRadius
        {
            get { return hitRadius; }
            set { hitRadius = value; }
        }
        #endregion

        public bool IsExploded
        {
            get { return isExploded; }
            set { isExploded = value; }
        }
        public bool IsLost
        {
            get { return isLost; }
            set { isLost = value; }
        }
        public PlayerIndex GamerIndex
        {
            get { return gamerIndex; }
            set { gamerIndex = value; }
        }
    }
}
