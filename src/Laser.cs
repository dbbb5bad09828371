/*
 * A beam anchored at Pos that Update turns toward aimPos each frame. While activated, each Update
 * drains energy, grows the beam's length up to 1200 and widens it up to 64. When deactivated, the
 * width shrinks, and the length resets once the width drops below zero. ActivateLaser and
 * DeactivateLaser start and stop the sound and the controller rumble; activating with no energy
 * left acts like deactivating.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace AirAssault
{
    public class Laser
    {
        int currentTime;
        float rot;
        Vector2 pos;
        Vector2 endPos;
        float armLength;
        bool activated;
        float energy;
        int beamWidth;
        /// <summary>
        /// Energy lost per activated Update. From the starting 100, that allows 100 Updates of
        /// firing.
        /// </summary>
        float drainRate = 1f;
        SoundEffectInstance myLaser;

        public Laser()
        {
            energy = 100;
            myLaser = Game1.laserSound.CreateInstance();
            myLaser.Volume = 1;
            myLaser.Pan = 0;
            myLaser.IsLooped = false;
            myLaser.Pitch = 0;
        }

        public void Update(GameTime gameTime, Vector2 aimPos)
        {
            currentTime += gameTime.ElapsedGameTime.Milliseconds;

            rot = GameHelpers.GetAngle(pos, aimPos);

            // endPos uses armLength from before this Update's growth, so it trails the drawn beam
            // by one step while the beam extends.
            endPos = new Vector2(pos.X + armLength * (float)Math.Cos(rot), pos.Y + armLength * (float)Math.Sin(rot));

            if (activated)
            {
                energy -= drainRate;
                if (energy < 0)
                    energy = 0;

                // Length grows 80 px per Update up to 1200, reached after 15 Updates from zero.
                // Width grows 8 per Update up to 64, reached after 8.
                armLength += 80;

                if (armLength > 1200)
                    armLength = 1200;

                beamWidth += 8;
                if (beamWidth > 64)
                    beamWidth = 64;
            }
            else
            {
                // Shrinking from 64 takes 16 Updates to reach 0 and a 17th to go negative. Only
                // then is armLength reset, so the next activation grows the beam from zero.
                beamWidth -= 4;
                if (beamWidth < 0)
                {
                    beamWidth = 0;
                    armLength = 0;
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch, Texture2D laserTex)
        {
            // Drawn while firing with energy left, or while the beam is still shrinking. The
            // origin (0, 64) pivots the texture on its left edge at Pos.
            if((activated && energy > 0) || beamWidth > 0)
                spriteBatch.Draw(laserTex, new Rectangle((int)pos.X, (int)pos.Y, (int)armLength, beamWidth), null, Color.White, rot, new Vector2(0, 64), SpriteEffects.None, .6f);
        }

        public float Rot
        {
            get { return rot; }
            set { rot = value; }
        }

        public Vector2 Pos
        {
            get { return pos; }
            set { pos = value; }
        }

        public Vector2 EndPos
        {
            get { return endPos; }
            set { endPos = value; }
        }

        public float ArmLength
        {
            get { return armLength; }
            set { armLength = value; }
        }

        public bool Activated
        {
            get { return activated; }
            set { activated = value; }
        }

        public float Energy
        {
            get { return energy; }
            set { energy = value; }
        }

        public void ActivateLaser(Microsoft.Xna.Framework.PlayerIndex index)
        {
            if (energy > 0)
            {
                activated = true;
                myLaser.Play();

                   
                RumbleManager.ActivateContinousRumble(index);
            }
            else
            {
                myLaser.Stop();
                activated = false;
                RumbleManager.DeactivateContinousRumber(index);
            }
        }

        public void DeactivateLaser(Microsoft.Xna.Framework.PlayerIndex index)
        {
            activated = false;
            myLaser.Stop();
            RumbleManager.DeactivateContinousRumber(index);
        }
    }
}
