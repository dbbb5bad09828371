/*
 * A target in the sky whose look is chosen by an index in the constructor and whose behaviour is
 * chosen by the Type property. The constructor sets size, hit radius, draw layer and a default
 * horizontal velocity from the spawn side and index. Setting Type afterwards can replace that
 * velocity or prepare hovering. Each Update adds elapsed milliseconds, moves the object by its
 * type while it is alive, raises MakeBomb for bombing types, plays one-shot sounds and emits trail
 * particles, and a DYING object becomes DEAD 100 ms after the time stamped by PlayMyDeathSound.
 * Callers read MakeBomb, CurState and HasThisCollided to spawn bombs and resolve hits, and this
 * class sets MakeBomb but never clears it.
 */
#region Using Statements
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace AirAssault
{
    public class FlyingObject
    {
        /// <summary>
        /// Total game time in milliseconds seen by this object; lastTime, makeBombTimer, deathTimer
        /// and ninjaMoveTime are all stamps on this same clock.
        /// </summary>
        private int currentTime = 0;
        private int lastTime = 0;
        private int bloodTimer = 0;
        /// <summary>
        /// Stamped by PlayMyDeathSound; Update measures the 100 ms DYING-to-DEAD delay from it.
        /// </summary>
        private int deathTimer = 0;
        private int anim = 0;
        private int generalTimer;

        public bool GoingDown { get; set; }

        private Vector2 pos = Vector2.Zero;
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

        private float rot = 0;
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

        private Vector2 vel = Vector2.Zero;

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

        private float speed;
        private FlyingObjectStates curState;
        private Vector2 hitBubblesPos;
        /// <summary>
        /// Collision radius used by HasThisCollided and by the debug circle.
        /// </summary>
        private float hitBubblesRadius;
        private int flyingObjectIndex = 0;
        private Vector2 size;
        private SpriteEffects flip;
        /// <summary>
        /// Base draw depth; each index adds its own small offset so overlapping kinds sort the same
        /// way every frame.
        /// </summary>
        private float layer = 0.7f;
        private Vector2 origin;
        private Color flyerTint = Color.White;
        private PlayerIndex shotBy;
        private FlyingObjectType type;
        /// <summary>
        /// Marks that a type's one-time event has happened: the squeal for SQUEEPIG, the cat sound
        /// for KITTY and the final strike for NINJA.
        /// </summary>
        private bool hasSqueed;
        /// <summary>
        /// Time of the last bomb for the bombing types; for an object built with index 9 it starts
        /// as a random delay that the SQUEEPIG branch waits out before squealing.
        /// </summary>
        private int makeBombTimer;
        private bool makeBomb;
        /// <summary>
        /// Minimum milliseconds between bombs: 750 from the constructor, 1200 once Type is set to
        /// HELIBOMBER.
        /// </summary>
        private int makeBombDuration;
        private SoundEffectInstance squeeInstance;

        public FlyingObjectStates CurState
        {
            get
            {
                return curState;
            }

            set
            {
                curState = value;
            }
        }

        public int FlyingObjectIndex
        {
            get
            {
                return flyingObjectIndex;
            }

            set
            {
                flyingObjectIndex = value;
            }
        }

        public float Radius
        {
            get
            {
                return hitBubblesRadius;
            }

            set
            {
                hitBubblesRadius = value;
            }
        }

        public Color Tint
        {
            get
            {
                return flyerTint;
            }

            set
            {
                flyerTint = value;
            }
        }

        public float Layer
        {
            get
            {
                return layer;
            }

            set
            {
                layer = value;
            }
        }

        public int GeneralTimer
        {
            get
            {
                return generalTimer;
            }

            set
            {
                generalTimer = value;
            }
        }

        public bool HasSqueed
        {
            get
            {
                return hasSqueed;
            }

            set
            {
                hasSqueed = value;
            }
        }

        public float Speed
        {
            get
            {
                return speed;
            }

            set
            {
                speed = value;
            }
        }

        public PlayerIndex ShotBy
        {
            get
            {
                return shotBy;
            }

            set
            {
                shotBy = value;
            }
        }

        /// <summary>
        /// Setting the type also seeds type-specific motion, so the assignment overrides the
        /// constructor's velocity for DIVEBOMBER and sets up hovering for HELIBOMBER; other types
        /// keep the constructor's values.
        /// </summary>
        public FlyingObjectType Type
        {
            get
            {
                return type;
            }

            set
            {
                type = value;

                switch(type)
                {
                    case FlyingObjectType.DIVEBOMBER:
                            // vx is Next(-10, 11) / 10, so -1.0 to 1.0 in steps of 0.1, with a
                            // fixed downward 3 that Update keeps increasing.
                            float vx = Game1.randomNumber.Next(-10, 11) / 10f;
                            float vy = 3.0f;

                            vel = new Vector2(vx, vy);

                        break;

                    case FlyingObjectType.HELIBOMBER:
                            // Hover height is 64 pixels below the top of the safe area, shifted by
                            // -20 to +20 pixels.
                            lowHeight = Game1.TitleSafeArea.Top + 64 + Game1.randomNumber.Next(-20, 21);

                            // Random patrol direction, with flip set so the sprite faces the way
                            // it will move.
                            int dir = Game1.randomNumber.Next(0, 2);

                            if(dir == 0)
                            {
                                hoverDirLeft = true;
                                flip = SpriteEffects.FlipHorizontally;
                            }
                            else
                            {
                                hoverDirLeft = false;
                                flip = SpriteEffects.None;
                            }

                            makeBombDuration = 1200;

                        break;
                }
            }
        }

        public bool MakeBomb
        {
            get
            {
                return makeBomb;
            }

            set
            {
                makeBomb = value;
            }
        }

        public FlyingObject(float x, float y, int index)
        {
            pos = new Vector2(x, y);
            // Default bomb spacing; the HELIBOMBER type raises it to 1200.
            makeBombDuration = 750;

            // Spawning left of the screen means moving right at 3.00 to 5.99 pixels per frame;
            // otherwise the same range leftward with the sprite flipped.
            if (x < 0)
            {
                flip = SpriteEffects.None;
                vel = new Vector2(Game1.randomNumber.Next(300, 600) / 100f, 0);
            }
            else
            {
                flip = SpriteEffects.FlipHorizontally;
                vel = new Vector2(Game1.randomNumber.Next(-600, -300) / 100f, 0);
            }

            flyingObjectIndex = index;

            // Each index fixes sprite size, rotation origin, hit radius and draw layer; some also
            // replace velocity, rotation or position.
            switch (flyingObjectIndex)
            {
                case 0:

                    size = new Vector2(75, 75);
                    origin = new Vector2(64, 64);
                    // Hit radius is half the drawn width: 37.5 for the 75-pixel sprites, 42.5 for
                    // the 85-pixel ones.
                    hitBubblesRadius = size.X / 2f;
                    layer += 0.001f;
                    break;

                case 1:

                    size = new Vector2(75, 75);
                    origin = new Vector2(64, 64);
                    hitBubblesRadius = size.X / 2f;
                    layer += 0.002f;
                    speed = 2f;
                    break;

                case 2:

                    size = new Vector2(75, 75);
                    origin = new Vector2(64, 64);
                    hitBubblesRadius = size.X / 2f;
                    layer += 0.003f;
                    speed = 1f;
                    break;

                case 3:

                    size = new Vector2(85, 85);
                    origin = new Vector2(64, 64);
                    hitBubblesRadius = size.X / 2f;
                    layer += 0.004f;
                    speed = 1.5f;
                    break;

                case 4:

                    size = new Vector2(85, 85);
                    origin = new Vector2(64, 64);
                    hitBubblesRadius = size.X / 2f;
                    layer += 0.005f;
                    speed = 2f;
                    break;

                case 5:

                    size = new Vector2(85, 85);
                    origin = new Vector2(64, 64);
                    hitBubblesRadius = size.X / 2f;
                    layer += 0.006f;
                    speed = 0.5f;
                    break;

                case 6:

                    size = new Vector2(85, 85);
                    origin = new Vector2(64, 64);
                    hitBubblesRadius = size.X / 2f;
                    layer += 0.007f;
                    speed = 0.5f;
                    break;

                case 7:

                    size = new Vector2(85, 85);
                    origin = new Vector2(64, 64);
                    hitBubblesRadius = size.X / 2f;
                    layer += 0.008f;
                    speed = 0.5f;
                    break;

                case 8:

                    size = new Vector2(75, 75);
                    origin = new Vector2(128, 128);
                    hitBubblesRadius = size.X / 2f;
                    layer += 0.009f;
                    speed = 0.5f;
                    // Index 8 starts rotated by pi, upside down.
                    rot = MathHelper.Pi;
                    break;

                case 9:
                    size = new Vector2(64, 64);
                    origin = new Vector2(48, 48);
                    // Radius trimmed by 2 pixels: (64 - 4) / 2 = 30.
                    hitBubblesRadius = (size.X - 4) / 2f;
                    layer += 0.0001f;
                    speed = 0.7f;

                    //Left-facing bird
                    if(x < 0)
                    {
                        // Replaces the side-based velocity with a steep launch of 8 pixels
                        // sideways and 5 upward per frame.
                        vel = new Vector2(8, -5);
                    }
                    else //Right-facing bird
                    {
                        vel = new Vector2(-8, -5);
                    }

                    // Next(2, 20) * 500 gives 1000 to 9500 ms in 500 ms steps, compared against
                    // currentTime by the SQUEEPIG branch.
                    makeBombTimer = Game1.randomNumber.Next(2, 20) * 500;

                    break;

                case 10:
                    size = new Vector2(96, 96);
                    origin = new Vector2(64, 64);
                    hitBubblesRadius = 40f;
                    layer += 0.009f;
                    rot = GameHelpers.GenerateRandomAngle();
                    vel = new Vector2(Game1.randomNumber.Next(-100, 100)/100f, Game1.randomNumber.Next(-100, 100) / 100f);
                    // ninjaMoves counts teleports left before the final strike; Draw uses 3 -
                    // ninjaMoves as the frame column.
                    ninjaMoves = 3;
                    ninjaAlpha = 255;

                    // Starts on an arc around the bottom centre of the safe area: with 3 moves the
                    // radius is (3 + 1) * 100 + 50 = 450, and an angle of 20 to 159 degrees keeps
                    // it above that centre; at 90 degrees the ninja starts 450 pixels straight
                    // above a point 25 pixels over the bottom.
                    int minRadius = (ninjaMoves + 1) * 100 + 50;
                    int startAngle = Game1.randomNumber.Next(20, 160);

                    Vector2 startPos = Vector2.Zero;

                    startPos.X = Game1.TitleSafeArea.Center.X + minRadius * (float)Math.Cos(MathHelper.ToRadians(startAngle));
                    startPos.Y = Game1.TitleSafeArea.Bottom - 25 - minRadius * (float)Math.Sin(MathHelper.ToRadians(startAngle));

                    pos = startPos;

                    break;

                case 11:
                    size = new Vector2(128, 78);
                    origin = new Vector2(128, 78);
                    hitBubblesRadius = 40f;
                    layer += 0.0015f;
                    // For index 11, ninjaAlpha holds the chosen cat-plane texture index rather
                    // than an alpha, and Draw reads it that way.
                    ninjaAlpha = Game1.randomNumber.Next(0, Game1.catPlaneTextures.Length);
                    break;
            }

            // Random starting frame from 0 to 7, so objects spawned together animate out of step.
            anim = Game1.randomNumber.Next(0, 8);
        }

        private bool reachedLowHeight;
        private int lowHeight;
        private bool hoverDirLeft;

        private int ninjaMoves = 0;
        private int ninjaMoveTime = 0;
        private bool ninjaFading = false;
        private bool ninjaAppearing = false;
        private int ninjaAlpha = 0;

        private SoundEffectInstance catScreech;

        public void Update(GameTime gameTime)
        {
            currentTime += gameTime.ElapsedGameTime.Milliseconds;

            if(currentTime - lastTime > 95)
            {
                lastTime = currentTime;
                anim++;
            }

            // Movement, bombing and particles run only while alive; a DYING object only waits for
            // its switch to DEAD.
            if (curState != FlyingObjectStates.DYING && curState != FlyingObjectStates.DEAD)
            {
                //Move basic flying object.
                if (type == FlyingObjectType.NORMAL)
                {
                    pos += vel;
                }
                //Bomb sometimes.
                else if (type == FlyingObjectType.CARPETBOMBER)
                {
                    pos += vel;

                    // Bombs whenever more than makeBombDuration ms have passed since the last
                    // bomb; MakeBomb stays true until the caller clears it.
                    if (currentTime - makeBombTimer > makeBombDuration)
                    {
                        makeBomb = true;
                        makeBombTimer = currentTime;
                    }
                }
                //Always bomb, and die right afterwards
                else if (type == FlyingObjectType.DIVEBOMBER)
                {
                    pos += vel;
                    // Gains 0.05 pixels per frame of downward speed every frame, and dies on
                    // reaching the bottom of the safe area.
                    vel += new Vector2(0, 0.05f);

                    if (pos.Y >= Game1.TitleSafeArea.Bottom)
                    {
                        curState = FlyingObjectStates.DYING;
                    }
                }
                //Hover back and forth, bomb when hovering.
                else if (type == FlyingObjectType.HELIBOMBER)
                {
                    if(!reachedLowHeight)
                    {
                        // Eases toward the hover height by 5% of the remaining gap per frame: 100
                        // pixels away it moves 5, then 4.75 and so on, and it snaps once within 2
                        // pixels because the easing alone only approaches the target.
                        pos.Y += (lowHeight - pos.Y) * 0.05f;

                        if(Math.Abs(lowHeight - pos.Y) < 2)
                        {
                            pos.Y = lowHeight;
                            reachedLowHeight = true;
                        }
                    }
                    else
                    {
                        //Bomb periodically...
                        if(currentTime - makeBombTimer > makeBombDuration)
                        {
                            makeBomb = true;
                            makeBombTimer = currentTime;
                        }

                        // Patrols 2 pixels per frame, clamping to the safe-area edge and reversing
                        // with the sprite flip on contact.
                        if(hoverDirLeft)
                        {
                            pos.X -= 2f;

                            if(pos.X < Game1.TitleSafeArea.Left)
                            {
                                pos.X = Game1.TitleSafeArea.Left;
                                hoverDirLeft = false;
                                flip = SpriteEffects.None;
                            }
                        }
                        else
                        {
                            pos.X += 2f;

                            if(pos.X > Game1.TitleSafeArea.Right)
                            {
                                pos.X = Game1.TitleSafeArea.Right;
                                hoverDirLeft = true;
                                flip = SpriteEffects.FlipHorizontally;
                            }
                        }
                    }
                }
                else if(type == FlyingObjectType.SQUEEPIG)
                {
                    if(hasSqueed == false)
                    {
                        // Hangs still until its clock passes makeBombTimer, then plays the squeal
                        // once; only after that does it fall and spin.
                        if(currentTime > makeBombTimer)
                        {
                            squeeInstance = Game1.bigSqueeSound.CreateInstance();
                            squeeInstance.Pan = GameHelpers.GetPanValue(pos);
                            squeeInstance.Volume = Game1.StandardVolume;
                            squeeInstance.IsLooped = false;
                            squeeInstance.Play();
                            hasSqueed = true;
                        }
                    }
                    else
                    {
                        pos += vel;
                        vel.Y += 0.05f;
                        rot += 0.05f;

                        if(squeeInstance != null)
                        {
                            // Pan follows the falling position so the squeal moves across the
                            // speakers.
                            squeeInstance.Pan = GameHelpers.GetPanValue(pos);
                        }
                    }
                }
                else if(type == FlyingObjectType.NINJA)
                {
                    pos += vel;

                    // Cycle: visible for just over a second, fade out, teleport to a smaller ring,
                    // fade in. Fading multiplies alpha by 0.7 and truncates (255, 178, 124, 86 ...
                    // 1, 0), so it reaches zero in a fixed number of frames.
                    if(ninjaFading)
                    {
                        ninjaAlpha = (int)(ninjaAlpha * 0.7f);

                        if (ninjaAlpha <= 0)
                        {
                            ninjaAlpha = 0;
                            ninjaAppearing = true;
                            ninjaFading = false;

                            // Uses ninjaMoves before the decrement, so the rings shrink to 350,
                            // 250 and 150 pixels as moves go 3, 2, 1.
                            int minRadius = ((ninjaMoves) * 100 + 50);
                            int startAngle = Game1.randomNumber.Next(20, 160);

                            Vector2 startPos = Vector2.Zero;

                            startPos.X = Game1.TitleSafeArea.Center.X + minRadius * (float)Math.Cos(MathHelper.ToRadians(startAngle));
                            startPos.Y = Game1.TitleSafeArea.Bottom - 25 - minRadius * (float)Math.Sin(MathHelper.ToRadians(startAngle));

                            rot = GameHelpers.GenerateRandomAngle();
                            float vx = Game1.randomNumber.Next(-100, 100) / 100f;
                            float vy = Game1.randomNumber.Next(-100, 100) / 100f;

                            vel = new Vector2(vx, vy);
                            pos = startPos;

                            ninjaMoves--;
                        }
                    }
                    else if(ninjaAppearing)
                    {
                        // Fading in at 16 per frame takes 16 frames from 0 to the 255 clamp.
                        ninjaAlpha += 16;

                        if(ninjaAlpha >= 255)
                        {
                            ninjaAlpha = 255;
                            ninjaAppearing = false;
                            ninjaMoveTime = currentTime;

                            //If at the center...SLICE YO!
                            if (ninjaMoves == 0)
                            {
                                // Reached when no teleports are left and the ninja is fully
                                // visible: the sword sound plays and hasSqueed reports the strike.
                                Game1.swordSound.Play(1f, 0, GameHelpers.GetPanValue(pos));
                                hasSqueed = true;
                            }
                        }
                    }
                    else if(currentTime - ninjaMoveTime > 1000)
                    {
                        // Idle phase: after more than 1000 ms fully visible, fading starts and the
                        // clock is restamped.
                        ninjaFading = true;
                        ninjaMoveTime = currentTime;
                    }

                    // Tint alpha carries the fade into Draw; the colour channels stay as set.
                    flyerTint.A = (byte)ninjaAlpha;
                }
                else if(type == FlyingObjectType.KITTY)
                {
                    pos += vel;

                    //See if it is showing and not offscreen
                    if(!hasSqueed)
                    {
                        // The cat speaks once, when it is 100 pixels in from the edge it entered
                        // from: past x = 100 if moving right, left of ScreenWidth - 100 otherwise.
                        if (vel.X > 0)
                        {
                            if(pos.X > 100)
                            {
                                int kitty = Game1.randomNumber.Next(0, Game1.catTalkSounds.Length);

                                catScreech = Game1.catTalkSounds[kitty].CreateInstance();
                                catScreech.Volume = 1f;
                                catScreech.Pan = GameHelpers.GetPanValue(pos);
                                catScreech.IsLooped = false;
                                catScreech.Play();

                                hasSqueed = true;
                            }
                        }
                        else
                        {
                            if(pos.X < Game1.ScreenWidth - 100)
                            {
                                int kitty = Game1.randomNumber.Next(0, Game1.catTalkSounds.Length);
                                catScreech = Game1.catTalkSounds[kitty].CreateInstance();
                                catScreech.Volume = 1f;
                                catScreech.Pan = GameHelpers.GetPanValue(pos);
                                catScreech.IsLooped = false;
                                catScreech.Play();

                                hasSqueed = true;
                            }
                        }
                    }
                }

                if (type == FlyingObjectType.NORMAL)
                {
                    // Trail particle 17 pixels below centre for normal flyers, placed just off the
                    // flyer's own depth.
                    ParticleManager.AddParticle(pos.X, pos.Y + 17, GameHelpers.GenerateRandomAngle(), true, 1000, 7, GameHelpers.GenerateRandomRainbowColor(), 0.1f, 0, 0, 32, 1, layer + 0.0001f, true, true);
                }
                else if(type == FlyingObjectType.HELIBOMBER)
                {
                    // Spreads the spawn x across the hit diameter: with radius 37.5 and a draw of
                    // 20, x = pos.X - 37.5 + 0.2 * 75 = pos.X - 22.5.
                    float x = pos.X - hitBubblesRadius + Game1.randomNumber.Next(0, 101) / 100f * hitBubblesRadius * 2;

                    ParticleManager.AddParticle(x, pos.Y + 20, GameHelpers.GenerateRandomAngle(), true, 400, 5, GameHelpers.GenerateRandomRainbowColor(), -0.1f, 0, 2, 16, 0, layer + 0.001f, true, true);
                }
                else if(type == FlyingObjectType.NINJA)
                {

                }
                else
                {
                    ParticleManager.AddParticle(pos.X, pos.Y, GameHelpers.GenerateRandomAngle(), true, 1000, 7, GameHelpers.GenerateRandomRainbowColor(), 0.1f, 0, 0, 32, 1, layer + 0.0001f, true, true);
                }
            }
            else if (curState == FlyingObjectStates.DYING)
            {
                // Becomes DEAD 100 ms after deathTimer; if PlayMyDeathSound was never called,
                // deathTimer is 0 and the switch comes on the first DYING frame past 100 ms of
                // life. A squeal still playing is cut off at the same moment.
                if (currentTime - deathTimer > 100)
                {
                    curState = FlyingObjectStates.DEAD;

                    if(squeeInstance != null && squeeInstance.State == SoundState.Playing)
                    {
                        squeeInstance.Stop(true);
                    }
                }
            }

            // Runs in every state, so the debug circle keeps following the position.
            MoveHitBubbles();
        }

        public void Draw(SpriteBatch spriteBatch, SpriteFont font)
        {
            // Index 9 cycles a four-frame, 96-pixel strip with anim; index 10 picks its 128-pixel
            // frame from moves used; index 11 picks a whole texture by the stored cat index.
            if (flyingObjectIndex == 9)
            {
                spriteBatch.Draw(Game1.flyingObjectTextures[flyingObjectIndex],
                    new Rectangle((int)pos.X, (int)pos.Y, (int)size.X, (int)size.Y),
                    new Rectangle((anim %4) * 96, 0, 96, 96),
                    flyerTint, rot, origin, flip, layer);
            }
            else if(flyingObjectIndex == 10)
            {
                spriteBatch.Draw(Game1.flyingObjectTextures[flyingObjectIndex],
                    new Rectangle((int)pos.X, (int)pos.Y, (int)size.X, (int)size.Y),
                    new Rectangle((3 - ninjaMoves) * 128, 0, 128, 128),
                    flyerTint, rot, origin, flip, layer);
            }
            else if(flyingObjectIndex == 11)
            {
                spriteBatch.Draw(Game1.catPlaneTextures[ninjaAlpha],
                    new Rectangle((int)pos.X, (int)pos.Y, (int)size.X, (int)size.Y),
                    null,
                    flyerTint, rot, origin, flip, layer);
            }
            else
            {
                spriteBatch.Draw(Game1.flyingObjectTextures[flyingObjectIndex],
                    new Rectangle((int)pos.X, (int)pos.Y, (int)size.X, (int)size.Y),
                    null,
                    flyerTint, rot, origin, flip, layer);
            }

            //DEBUG ONLY.
            if (Game1.debug)
            {
                // Debug overlay of the hit circle, drawn at the full diameter.
                spriteBatch.Draw(Game1.debugCircleTexture, new Rectangle((int)hitBubblesPos.X, (int)hitBubblesPos.Y, (int)(hitBubblesRadius * 2), (int)(hitBubblesRadius * 2)), null, Color.Red, 0.0f, new Vector2(50, 50), SpriteEffects.None, 0.1f);
            }
        }

        private void MoveHitBubbles()
        {
            // The hit bubble copies the position exactly; HasThisCollided reads pos directly.
            hitBubblesPos = new Vector2(pos.X, pos.Y);
        }

        /// <summary>
        /// Circle-to-circle test against the centre position with a strict comparison, so objects
        /// touching exactly at the summed radii miss.
        /// </summary>
        public bool HasThisCollided(Vector2 objPos, float objRadius)
        {
            float distaceApart = Vector2.Distance(objPos, pos);

            if (distaceApart < (objRadius + hitBubblesRadius))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The index switch has no effect; calling this stamps bloodTimer and deathTimer with the
        /// current time, which starts the DYING countdown in Update.
        /// </summary>
        public void PlayMyDeathSound()
        {
            switch (flyingObjectIndex)
            {
                case 0:
                    break;

                case 1:
                    break;

                case 2:
                    break;
            }

            bloodTimer = currentTime;
            deathTimer = currentTime;
        }
    }
}
