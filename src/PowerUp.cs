/*
 * Moves and draws one item through its stages: carried beneath a FlyingObject, falling once
 * dropped, then rising briefly after it touches down near the title-safe bottom. Update picks the
 * stage from isDropped, isActivated and shownEffect, which callers set through the properties.
 * Draw picks sprites and layer depths from the same flags. The carrier must be set before Update
 * runs while the item is neither dropped nor activated.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace AirAssault
{
    class PowerUp
    {
        PowerUpType type;
        Vector2 pos, vel;
        FlyingObject carrier;
        /// <summary>
        /// Update only ever sets isActivated and shownEffect to true and never clears them.
        /// </summary>
        bool isActivated, isDropped, shownEffect, givenItem;
        PlayerIndex forPlayer;

        public PowerUp()
        {
            vel = Vector2.Zero;
        }

        public void Update(GameTime gameTime)
        {
            if (!isActivated)
            {
                if (isDropped)
                {
                    // Applies simple gravity: position moves by the current velocity, then
                    // vertical speed grows by 0.3 per update. Starting from rest, the item falls
                    // 0, then 0.3, then 0.6, and so on.
                    pos += vel;
                    vel += new Vector2(0.0f, 0.3f);

                    // A fast fall can pass this line by up to one frame's velocity before
                    // activation.
                    if (pos.Y >= Game1.TitleSafeArea.Bottom - 32)
                    {
                        isActivated = true;
                    }
                }
                else
                {
                    // The item rides 60 units below the carrier, so a null carrier throws here.
                    pos = new Vector2(carrier.Pos.X, carrier.Pos.Y + 60.0f);
                }
            }
            else
            {
                if (!shownEffect)
                {
                    // The item rises 6 per update until it is strictly more than 128 above the
                    // title-safe bottom, then stops. With a bottom of 720, an item at 688 needs 17
                    // updates and ends at 586.
                    pos.Y -= 6.0f;
                    if (pos.Y < Game1.TitleSafeArea.Bottom - 128)
                    {
                        shownEffect = true;
                    }
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch, Texture2D powerupTex)
        {
            // Before activation and after the effect, a 64x64 backing sprite is drawn at depth
            // 0.81 with the icon at 0.8. While the item rises, only the icon is drawn, at depth
            // 0.3. A type outside these three cases draws no icon.
            if (!isActivated || shownEffect)
            {
                spriteBatch.Draw(powerupTex, new Rectangle((int)pos.X, (int)pos.Y, 64, 64), null, Color.White, 0.0f, new Vector2(64, 64), SpriteEffects.None, 0.81f);

                switch (type)
                {
                    case PowerUpType.LASER:
                        spriteBatch.Draw(Game1.laserIconTex, new Rectangle((int)pos.X, (int)pos.Y, 32, 32), null, Color.White, 0.0f, new Vector2(32, 32), SpriteEffects.None, 0.8f);
                        break;
                    case PowerUpType.MINIBLASTER:
                        spriteBatch.Draw(Game1.turretIconTex, new Rectangle((int)pos.X, (int)pos.Y, 32, 32), null, Color.White, 0.0f, new Vector2(32, 32), SpriteEffects.None, 0.8f);
                        break;
                    case PowerUpType.SHIELD:
                        spriteBatch.Draw(Game1.shieldIconTex, new Rectangle((int)pos.X, (int)pos.Y, 32, 32), null, Color.White, 0.0f, new Vector2(32, 32), SpriteEffects.None, 0.8f);
                        break;
                }
            }
            else
            {
                switch (type)
                {
                    case PowerUpType.LASER:
                        spriteBatch.Draw(Game1.laserIconTex, new Rectangle((int)pos.X, (int)pos.Y, 32, 32), null, Color.White, 0.0f, new Vector2(32, 32), SpriteEffects.None, 0.3f);
                        break;
                    case PowerUpType.MINIBLASTER:
                        spriteBatch.Draw(Game1.turretIconTex, new Rectangle((int)pos.X, (int)pos.Y, 32, 32), null, Color.White, 0.0f, new Vector2(32, 32), SpriteEffects.None, 0.3f);
                        break;
                    case PowerUpType.SHIELD:
                        spriteBatch.Draw(Game1.shieldIconTex, new Rectangle((int)pos.X, (int)pos.Y, 32, 32), null, Color.White, 0.0f, new Vector2(32, 32), SpriteEffects.None, 0.3f);
                        break;
                }
            }
        }

        public PowerUpType Type
        {
            get { return type; }
            set { type = value; }
        }

        public Vector2 Pos
        {
            get {return pos;}
            set {pos = value;}
        }

        public Vector2 Vel
        {
            get {return vel;}
            set {vel = value;}
        }

        public FlyingObject Carrier
        {
            get {return carrier;}
            set {carrier = value;}
        }

        public bool IsActivated
        {
            get { return isActivated; }
            set { isActivated = value; }
        }

        public bool IsDropped
        {
            get{return isDropped;}
            set{isDropped = value;}
        }

        public PlayerIndex ForPlayer
        {
            get { return forPlayer; }
            set { forPlayer = value; }
        }

        public bool ShownEffect
        {
            get { return shownEffect; }
            set { shownEffect = value; }
        }

        public bool GivenItem
        {
            get { return givenItem; }
            set { givenItem = value; }
        }
    }
}
