/*
 * An egg bomb that rides with a FlyingObject holder until DropBomb releases it, then falls under
 * constant gravity. While held, Update pins it 20 px below the holder, or above for a dive bomb.
 * It detonates in place if the holder is dying or dead. After release it keeps the holder's
 * velocity, gains downward speed each frame and explodes past the bottom of the title-safe area.
 * HasCollided also sets the explosion flag, which callers read through IsExpoded. The bomb-type
 * setters change the texture, tint, size and the DropTime value exposed to callers.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace AirAssault
{
    public class DroppedBomb
    {
        int currentTime, lastTime, anim;

        Vector2 pos, hitPos;
        float rot;
        Vector2 vel;
        Vector2 size;
        bool isExploded;
        float hitRadius;
        bool isLost;

        /// <summary>
        /// True from construction until DropBomb. While true, Update pins the bomb to the holder
        /// instead of applying gravity.
        /// </summary>
        bool bombHeld;
        FlyingObject bombHolder;
        /// <summary>
        /// Milliseconds. This class only sets the value; callers read it through DropTime.
        /// </summary>
        int dropTime;
        SpriteEffects flip;
        int eggIndex;
        Color randEggColor;

        bool isCarpetBomb;
        bool isDiveBomb;
        bool isHeliBomb;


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

        public FlyingObject BombHolder
        {
            get { return bombHolder; }
            set { bombHolder = value; }
        }

        public int DropTime
        {
            get { return dropTime; }
            set { dropTime = value; }
        }

        public bool BombHeld
        {
            get { return bombHeld; }
            set { bombHeld = value; }
        }

        public bool IsHeliBomb
        {
            get { return isHeliBomb; }
            // Any assignment, true or false, switches to egg texture 1 with no tint.
            set {
                isHeliBomb = value;

                eggIndex = 1;
                randEggColor = Color.White;
            }
        }

        public bool IsCarpetBomb
        {
            get { return isCarpetBomb; }
            set
            {
                isCarpetBomb = value;

                // Only a true value shortens dropTime to 730, replacing the random delay from the
                // constructor. False leaves dropTime as it is.
                if (isCarpetBomb)
                {
                    dropTime = 730;
                }
            }
        }

        public bool IsDiveBomb
        {
            get { return isDiveBomb; }
            set
            {
                isDiveBomb = value;

                // Every assignment, whatever the value, sets a 10000 dropTime and the dive look.
                // Whichever of this and IsCarpetBomb is set last decides dropTime.
                dropTime = 10000;
                eggIndex = 2;
                rot = 0;
                randEggColor = Color.White;
                size = new Vector2(48, 48);
                layer = 0.80f;
            }
        }

        float layer;

        public DroppedBomb(float x, float y, FlyingObject motherPig)
        {
            eggIndex = 0;
            randEggColor = GameHelpers.GetRandomPastelColor();
            bombHeld = true;
            pos = new Vector2(x, y);
            // π/2 points straight down in screen space, where Y grows downward.
            rot = (float)(Math.PI / 2);
            vel = new Vector2(0, 0);
            bombHolder = motherPig;
            layer = 0.8f;
            size = new Vector2(40, 40);
            // This offset from the origin is replaced by pos on the first Update.
            hitPos = new Vector2();
            hitPos.X = 24 * (float)Math.Cos(rot);
            hitPos.Y = 24 * (float)Math.Sin(rot);
            hitRadius = 16;
            // Next excludes the upper bound, so the delay is 1500 to 5999 ms.
            dropTime = Game1.randomNumber.Next(1500, 6000);
            // Facing is fixed here from the holder's direction at creation. A holder moving right
            // flips the sprite; zero or leftward velocity does not.
            if (bombHolder.Vel.X > 0)
                flip = SpriteEffects.FlipHorizontally;
            else
                flip = SpriteEffects.None;
        }

        public void Update(GameTime gameTime)
        {
            currentTime += gameTime.ElapsedGameTime.Milliseconds;

            // anim advances once per 100 ms or more of game time.
            if (currentTime - lastTime > 99)
            {
                lastTime = currentTime;
                anim++;
            }

            if (bombHeld)
            {

                if (!isDiveBomb)
                {
                    pos = new Vector2(bombHolder.Pos.X, bombHolder.Pos.Y + 20);
                }
                else
                {
                    pos = new Vector2(bombHolder.Pos.X, bombHolder.Pos.Y - 20);
                }

                // A dying or dead holder detonates a still-held bomb in place. After release the
                // holder's state no longer matters.
                if (bombHolder.CurState == FlyingObjectStates.DEAD || bombHolder.CurState == FlyingObjectStates.DYING)
                {
                    isExploded = true;
                }

            }
            else
            {
                // Gravity adds 0.2 px per frame to the downward speed, on top of the velocity
                // copied at release. For example, a bomb dropped at (3, 0) moves (3, 2) per frame
                // after ten frames.
                vel += new Vector2(0, 0.2f);
                pos += vel;

                // The sprite points along its path. A flipped sprite faces the other way, so π is
                // added to keep its nose forward.
                rot = GameHelpers.GetAngle(vel);

                if(flip == SpriteEffects.FlipHorizontally)
                    rot += ((float)Math.PI);

                // Going below the title-safe bottom counts as hitting the ground. It plays the
                // explosion 0.3 quieter than StandardVolume, panned by the bomb's position.
                if (pos.Y > Game1.TitleSafeArea.Bottom)
                {
                    isExploded = true;
                    Game1.explosionSound.Play(Game1.StandardVolume - 0.3f, 0, GameHelpers.GetPanValue(pos));
                }
            }

            if (flip == SpriteEffects.FlipHorizontally)
            {
                hitPos.X = pos.X;
                hitPos.Y = pos.Y;
            }
            else
            {
                hitPos.X = pos.X;
                hitPos.Y = pos.Y;
            }
        }

        public void Draw(SpriteBatch spriteBatch, SpriteFont font, Texture2D bombTex)
        {



            spriteBatch.Draw(Game1.eggBombTextures[eggIndex], new Rectangle((int)pos.X, (int)pos.Y, (int)size.X, (int)size.Y), null, randEggColor, rot, new Vector2(64, 64), flip, layer);

            if (Game1.debug)
            {
                spriteBatch.Draw(Game1.debugCircleTexture, new Rectangle((int)hitPos.X, (int)hitPos.Y, (int)(hitRadius * 2), (int)(hitRadius * 2)), null, Color.Red, 0f, new Vector2(50, 50), SpriteEffects.None, .1f);
            }

        }

        /// <summary>
        /// Circle test between the bomb's hit point and another circle, using a strict comparison
        /// so touching edges miss. With hitRadius 16 and objRadius 10, a distance under 26 is a
        /// hit. A hit also sets isExploded, so the caller need not.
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

        /// <summary>
        /// Release takes the holder's current velocity as the starting fall speed.
        /// </summary>
        public void DropBomb()
        {
            vel = bombHolder.Vel;
            bombHeld = false;
        }
    }
}
