using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AirAssault
{
    /// <summary>
    /// Helper turret that tracks one FlyingObject and raises FireAShot about once a second; the
    /// owner reads FireAShot, clears it and supplies new targets when NeedTarget is set.
    /// </summary>
    public class MiniTurret
    {
        private Vector2 pos;
        private Vector2 firePos;

        private float rot;              // the rotation of the whole turret
        /// <summary>
        /// Never assigned here, so it stays 0 and FirePos equals Pos unless armLength is given a
        /// value.
        /// </summary>
        private float armLength;

        PlayerIndex gamerIndex;         // which gamer this turret belongs to
        private float hitRadius;
        private Point size;

        private int currentTime;        // how long the turret has been up
        private int fireTimer;

        private bool fireAShot;

        private FlyingObject target;
        private bool needTarget;

        public MiniTurret(float x, float y, PlayerIndex fromPlayer)
        {
            pos = new Vector2(x, y);
            // Starts pointing at 45 degrees (pi/4 radians) until a target pulls it round.
            rot = (float)(Math.PI / 4.0);
            gamerIndex = fromPlayer;
            hitRadius = 48;

            // find the firing position
            SetFirePos();

            // set size
            size = new Point(96, 96);
        }

        /// <summary>
        /// Updates the turret
        /// If it has a target, it will lock onto it and fire laser shots at 1 per second
        /// If it has no target, it flags that it needs a new one
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // Milliseconds is only the millisecond part of the elapsed span, so a frame of a
            // second or longer adds less than its full length.
            currentTime += gameTime.ElapsedGameTime.Milliseconds;
            // Fires whether or not there is a target; with 16 ms frames a shot is flagged roughly
            // every 1008 ms.
            if (currentTime - fireTimer > 1000)
            {
                fireTimer = currentTime;
                FireLaserShot();
            }

            if (target != null)
            {
                float angle = 0;
                // Aims 0.1 radians ahead of the target in the direction it is moving horizontally.
                if (target.Vel.X >= 0)
                {
                    angle = GameHelpers.GetAngle(pos, target.Pos) + 0.1f;
                }
                else
                {
                    angle = GameHelpers.GetAngle(pos, target.Pos) - 0.1f;
                }
                // Eases 10% of the remaining angle each frame, so it never snaps; the difference
                // is not wrapped, so crossing the pi/-pi boundary turns the long way round.
                rot += (angle - rot) * 0.1f;
                // Recomputed after every rotation change so FirePos matches the cannon angle.
                SetFirePos();

                // Tracking continues while dying, but a replacement is requested; the target stays
                // set until SetTarget is called.
                if (target.CurState == FlyingObjectStates.DYING ||
                    target.CurState == FlyingObjectStates.DEAD)
                {
                    needTarget = true;
                    return;
                }

                // check if the object has gone off the edge
                if (target.Pos.X < -100 || target.Pos.X > Game1.ScreenWidth + 100)
                {
                    needTarget = true;
                    return;
                }
            }
            else
            {
                needTarget = true;
            }
        }

        public void Draw(SpriteBatch spriteBatch, Texture2D armTex, Texture2D cannonTex)
        {
            // draw the arm first, so that the cannon appears behind
            spriteBatch.Draw(armTex,
                new Rectangle((int)pos.X, (int)pos.Y, size.X, size.Y),
                null,
                Color.White,
                0f,
                new Vector2(32, 32),
                SpriteEffects.None,
                .4f);

            // now the cannon
            spriteBatch.Draw(cannonTex,
                new Rectangle((int)pos.X, (int)pos.Y, size.X, size.Y),
                null,
                Color.White,
                rot,
                new Vector2(32, 32),
                SpriteEffects.None,
                .39f);
        }

        /// <summary>
        /// Fire point is armLength along rot from the turret centre.
        /// </summary>
        private void SetFirePos()
        {
            firePos = Vector2.Zero;
            firePos.X = this.pos.X + (armLength * (float)Math.Cos(rot));
            firePos.Y = this.pos.Y + (armLength * (float)Math.Sin(rot));
        }

        private void FireLaserShot()
        {
            fireAShot = true;
        }

        /// <summary>
        /// Sets a new aiming target for the Turret
        /// </summary>
        /// <param name="obj"></param>
        public void SetTarget(FlyingObject obj)
        {
            target = obj;
            // Clearing needTarget here is what stops Update asking again until the new target dies
            // or leaves.
            needTarget = false;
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

        public bool FireAShot
        {
            get { return fireAShot; }
            set { fireAShot = value; }
        }

        public Vector2 FirePos
        {
            get { return firePos; }
            set { firePos = value; }
        }

        public bool NeedTarget
        {
            get { return needTarget; }
            set { needTarget = value; }
        }

        public PlayerIndex GamerIndex
        {
            get { return gamerIndex; }
            set { gamerIndex = value; }
        }

        public float Rot
        {
            get { return rot; }
            set { rot = value; }
        }

        public FlyingObject Target
        {
            get { return target; }
            set { target = value; }
        }
        #endregion
    }
}
