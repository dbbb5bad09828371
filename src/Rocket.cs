/*
 * A projectile fired from a point at a given angle, flying straight and speeding up each frame.
 * Update moves it, then places a hit point 24 px ahead and an exhaust point 50 px behind along its
 * heading. Unless it is a cat rocket, it also emits two smoke particles at the exhaust point. It
 * is marked lost once far off screen. HasCollided does a circle test against the hit point and
 * sets the explosion flag, and Draw picks a rocket texture or this rocket's cat texture.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace AirAssault
{
    public class Rocket
    {
        int currentTime, lastTime, anim;

        Vector2 pos, hitPos;
        float rot;
        Vector2 vel;
        Vector2 size;
        bool isExploded;
        float hitRadius;
        bool isLost;

        Vector2 flamePos;
        float flameRot;
        PlayerIndex gamerIndex;
        int catIndex;

        public Vector2 Pos
        {
            get { return pos; }
            set { pos = value; }
        }

        public Vector2 HitPos
        {
            get { return hitPos; }
            set { hitPos = value; }
        }

        public float Rot
        {
            get { return rot; }
            set { rot = value; }
        }

        public Vector2 Vel
        {
            get { return vel; }
            set { vel = value; }
        }

        public bool IsExpoded
        {
            get { return isExploded; }
            set { isExploded = value; }
        }

        public float HitRadius
        {
            get { return hitRadius; }
            set { hitRadius = value; }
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

        public bool IsCat { get; set; }

        public Rocket(float x, float y, float rotation, PlayerIndex index, bool isCat)
        {
            

            pos = new Vector2(x, y);
            rot = rotation;
            vel = new Vector2();
            // Launch speed is 10 px per frame along the given rotation. Rotation is never changed
            // afterwards, so the rocket does not turn.
            vel.X = 10 * (float)Math.Cos(rot);
            vel.Y = 10 * (float)Math.Sin(rot);
            size = new Vector2(64, 64);
            hitPos = new Vector2();
            // A relative offset; Update replaces it with an absolute point 24 px ahead of pos.
            hitPos.X = 24 * (float)Math.Cos(rot);
            hitPos.Y = 24 * (float)Math.Sin(rot);
            hitRadius = 16;
            flamePos = new Vector2();
            gamerIndex = index;
            // A cat texture is picked for every rocket, so catMissileTextures must exist before
            // any Rocket is built. The texture is only drawn when IsCat is set.
            catIndex = Game1.randomNumber.Next(0, Game1.catMissileTextures.Length);
            IsCat = isCat;
            
        }

        public void Update(GameTime gameTime)
        {
            currentTime += gameTime.ElapsedGameTime.Milliseconds;

            if (currentTime - lastTime > 99)
            {
                lastTime = currentTime;
                anim++;
            }

            // Speed grows by 5% per Update: 10, 10.5, about 11.03 and so on. That is about 16.3
            // after 10 Updates and 26.5 after 20.
            vel += vel * .05f;
            
            pos += vel;

            hitPos.X = pos.X + 24 * (float)Math.Cos(rot);
            hitPos.Y = pos.Y + 24 * (float)Math.Sin(rot);

            flameRot = rot + (float)Math.PI;
            flamePos.X = pos.X + 50 * (float)Math.Cos(flameRot);
            flamePos.Y = pos.Y + 50 * (float)Math.Sin(flameRot);

            float rand;

            if (!IsCat)
            {
                // Casting before dividing keeps the division in float, giving a drift from -0.50
                // to 0.49 for each of the two smoke particles.
                rand = (float)Game1.randomNumber.Next(-50, 50) / 100;
                ParticleManager.AddParticle(flamePos.X, flamePos.Y, GameHelpers.GenerateRandomAngle(), true, 500, 7, Color.Black, 0f, rand, -0.1f, 32, 2, 0.63f, false, false, true);
                rand = (float)Game1.randomNumber.Next(-50, 50) / 100;
                ParticleManager.AddParticle(flamePos.X, flamePos.Y, GameHelpers.GenerateRandomAngle(), true, 500, 7, Color.Black, 0f, rand, -0.1f, 32, 2, 0.63f, false, false, true);
            }

            // Out of play once 3000 px beyond any screen edge. With ScreenWidth 1280, that means X
            // above 4280 or below -3000.
            if (pos.X > Game1.ScreenWidth + 3000 || pos.X < -3000 || pos.Y < -3000 || pos.Y > Game1.ScreenHeight + 3000)
            {
                isLost = true;
            }

        }

        public void Draw(SpriteBatch spriteBatch, SpriteFont font, Texture2D missleTex)
        {
            if (!IsCat)
            {
                spriteBatch.Draw(missleTex, new Rectangle((int)pos.X, (int)pos.Y, (int)size.X, (int)size.Y), null, Color.White, rot, new Vector2(64, 64), SpriteEffects.None, .62f);
            }
            else
            {
                // Cat textures use the origin (128, 128) but the same 64 px destination size as
                // the plain rocket.
                spriteBatch.Draw(Game1.catMissileTextures[catIndex], new Rectangle((int)pos.X, (int)pos.Y, (int)size.X, (int)size.Y), null, Color.White, rot, new Vector2(128, 128), SpriteEffects.None, .62f);

            }

            if (Game1.debug)
            {
                spriteBatch.Draw(Game1.debugCircleTexture, new Rectangle((int)hitPos.X, (int)hitPos.Y, (int)hitRadius * 2, (int)hitRadius * 2), null, Color.Orange, 0f, new Vector2(50, 50), SpriteEffects.None, .1f);
            }
        }

        /// <summary>
        /// The same strict circle test as the bomb: a hit when the distance from the hit point is
        /// below the summed radii. A hit also sets isExploded.
        /// </summary>
        public bool HasCollided(Vector2 objPos, float objRadius)
        {
            float dis = Vector2.Distance(hitPos, objPos);
            if (dis < hitRadius + objRadius)
            {
                isExploded = true;
                return true;
            }

            return false;
        }
    }
}
