/*
 * Models one player's missile base: an arm aimed across the upper half-circle, a reticle held 150
 * units out along that arm, an owned Laser that follows the base position and reticle, and a
 * destruction sequence. Update is meant to run every frame and advances a private millisecond
 * clock whose roughly 100 ms ticks throttle particle emission. Before DestroyBase, Update
 * recomputes reticle, fire and hit positions from the position and arm angle. Afterwards it emits
 * a fire column for 1000 ms, then sets IsExploded and keeps emitting smoke and fire, while Draw
 * switches to the wrecked sprite on the same hit flag.
 */
using System;
using System.Timers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AirAssault
{
    public class MissleBase
    {
        /// <summary>
        /// Milliseconds of game time summed by Update; lastTime records the most recent tick and
        /// explodingTimer the clock value when DestroyBase ran.
        /// </summary>
        private int currentTime = 0;
        private int lastTime = 0;
        private int explodingTimer = 0;
        private bool isExploded = false;
        private bool hit = false;
        private Vector2 hitPos;
        private Vector2 pos;
        private Vector2 size;
        private float hitRadius = 0f;
        private float armRot = 0f;
        private Laser laser;
        private bool laserEnabled = false;
        private Vector2 armSize;
        private Vector2 missleFirePos;
        private Vector2 missleBaseOrigin;
        private Vector2 reticlePos; //for player1 base and laser
        private PlayerIndex gamerIndex;
        private string gamerTag;
        //for any bases that are player controlled
        private static float rotSpeed = 0.07f;
        /// <summary>
        /// Arm angle limits in radians: zero points right and -Pi left, and with screen Y growing
        /// downward the negative sine between them keeps the arm and reticle above the base, with
        /// -Pi/2 straight up.
        /// </summary>
        private static float MAXROT = 0f;
        private static float MINROT = MathHelper.Pi * -1;
        private int score = 0;
        private bool shielded = false;
        private int shieldHitsLeft = 0;
        public int NextCatMissile { get; set; }
        public int MissileCount { get; set; }

        public string GamerTag
        {
            get {return gamerTag;}
            set {gamerTag = value;}
        }

        public PlayerIndex GamerIndex
        {
            get {return gamerIndex;}
            set {gamerIndex = value;}
        }

        public Vector2 ReticlePos
        {
            get { return reticlePos;}
            set { reticlePos = value;}
        }

        public Laser LaserBeam
        {
            get {return laser;}
            set {laser = value;}
        }

        public Vector2 Pos
        {
            get { return pos;}
            // Moving the base also moves the laser origin, which relies on the laser created in
            // the constructor still being set.
            set { pos = value;
                    laser.Pos = value;}
        }

        public float ArmRotation
        {
            get { return armRot;}
            set { armRot = value;}
        }

        public bool IsExploded
        {
            get {return isExploded;}
            set {isExploded = value;}
        }

        public bool Hit
        {
            get {return hit;}
            set {hit = value;}
        }

        public float HitRadius 
        {
            get {return hitRadius;}
            set {hitRadius = value;}
        }

        public Vector2 HitPos
        {
            get { return hitPos; }
            set { hitPos = value; }
        }

        public int Score
        {
            get {return score;}
            set {score = value;}
        }

        public bool Shielded
        {
            get {return shielded;}
            set {shielded = value;}
        }

        public int ShieldHitsLeft
        {
            get { return shieldHitsLeft; }
            set { shieldHitsLeft = value; }
        }

        public bool LaserEnabled
        {
            get {return laserEnabled;}
            set {laserEnabled = value;}
        }
            

        /// <summary>
        /// Sizes are fixed, so hitRadius becomes 64 and hitPos sits 36 units below pos (128 / 4 +
        /// 4). missleFirePos starts at the texture origin (128, 128) and the reticle at screen
        /// center until the first Update before destruction replaces both.
        /// </summary>
        public MissleBase(float x, float y, PlayerIndex index)
        {
            pos = new Vector2(x, y);
            size = new Vector2(128, 200);
            missleBaseOrigin = new Vector2(128, 128);
            armSize = new Vector2(70, 108);
            armRot = MathHelper.Pi / -2;
            hitRadius = size.X / 2;
            hitPos = new Vector2(x, y + size.X / 4 + 4.0f); //increment for readjusting hit radius
            missleFirePos = new Vector2(missleBaseOrigin.X, missleBaseOrigin.Y);
            laser = new Laser(); 
            laser.Pos = pos; 
            reticlePos = new Vector2(Game1.CenterScreenX, Game1.CenterScreenY);
            gamerIndex = index;
            // Random.Next excludes its upper bound, so this is 5 to 20.
            NextCatMissile = Game1.randomNumber.Next(5, 21);
        }

        public void Update(GameTime gameTime)
        {
            currentTime += gameTime.ElapsedGameTime.Milliseconds;
            // A tick occurs once more than 99 ms have built up since the last one, and on that
            // frame currentTime equals lastTime, which the particle code below tests. At 16 ms per
            // frame a tick lands every 7th frame, at 112 ms.
            if (currentTime - lastTime > 99)
            {
                lastTime = currentTime;
            }

            if (hit)
            {
                if (!isExploded)
                {
                    // Limited to tick frames so the column explosion is spawned about ten times a
                    // second rather than every frame.
                    if (currentTime == lastTime)
                    {
                        ParticleManager.AddColumnFireExplosion(pos.X, pos.Y + hitRadius,
                                                               hitRadius * 1.5f, 400);
                    }
                    //set exploding timer and once timer has passed, is exploded is set to true
                    if (currentTime - explodingTimer > 1000)
                    {
                        isExploded = true;
                    }
                }
                //be sure to do this also when a missle hits the base when it's exploded
                if (hit && isExploded && lastTime == currentTime)
                {
                    // After the 1000 ms blast, each tick spawns five smoke and five fire particles
                    // at pos.Y + hitRadius.
                    for (int i = 0; i < 5; i++)
                    {
                        // Spreads x across the base width; hitRadius is a float, so the division
                        // is not truncated. With hitRadius 64 and a roll of 25, x = pos.X - 64 +
                        // 128 * 25 / 100 = pos.X - 32.
                        float x = pos.X - hitRadius + (hitRadius * 2) * Game1.randomNumber.Next(0, 101) / 100;
                        //add smoke
                        ParticleManager.AddParticle(x, pos.Y + hitRadius,
                                                    GameHelpers.GenerateRandomAngle(),
                                                    true, 4000, 2, Color.Gray,
                                                    0.1f, 0, -2f, 40, 2, 0.3f, true, false, false);
                        x = pos.X - hitRadius + (hitRadius * 2) * Game1.randomNumber.Next(0, 101) / 100;
                        //add fire
                        ParticleManager.AddParticle(x, pos.Y + hitRadius,
                                                    GameHelpers.GenerateRandomAngle(),
                                                    true, 500, 4, Color.White,
                                                    0.1f, 0, -2f, 40, 2, 0.29f, true, false, false);
                    }
                }
            }
            else
            {
                //set reticle to be at the end of the missle arm
                reticlePos.X = pos.X + 150 * (float)Math.Cos(armRot);
                // Places the reticle 150 units from pos along the arm; at the starting angle -Pi/2
                // that is (pos.X, pos.Y - 150).
                reticlePos.Y = pos.Y + 150 * (float)Math.Sin(armRot);
                missleFirePos = new Vector2(pos.X, pos.Y);
                
                hitPos = new Vector2(pos.X, pos.Y + size.X / 4 + 4.0f);
            }
            // Runs on every frame, also after destruction, when the reticle stays at its last aim
            // because the branch above no longer moves it.
            laser.Update(gameTime, reticlePos);
            // Shuts the laser off once its energy falls to 0.5 or below; EnableLaser refills it to
            // 100.
            if (laser.Energy <= 0.5f)
            {
                laserEnabled = false;
                laser.DeactivateLaser(gamerIndex);
            }
        }

        public void DestroyBase()
        {
            // Starts the 1000 ms explosion window measured in Update; the clock only advances in
            // Update, so this is the last frame's time.
            explodingTimer = currentTime;
            hit = true;
        }

        /// <summary>
        /// Layer depths stack the pieces when the batch sorts by depth: shield 0.4, shadow 0.49,
        /// base and wreck 0.5, arm 0.51.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, SpriteFont font, Texture2D missleBaseTex,
                         Texture2D missleArmTex, Texture2D destroyedTex, Texture2D shadow)
        {
            if (hit)
            {
                //draw destroyed base sprite
                spriteBatch.Draw(destroyedTex, new Rectangle((int)pos.X, (int)pos.Y,
                                                             (int)size.X, (int)size.Y), null,
                                 Color.White, 0.0f, missleBaseOrigin, SpriteEffects.None, 0.5f);
            }
            else
            {
                //draw base rocket arm
                spriteBatch.Draw(missleArmTex, new Rectangle((int)pos.X, (int)pos.Y,
                                                             (int)armSize.X, (int)armSize.Y), null,
                                 Color.White, armRot, new Vector2(0, 64), SpriteEffects.None, 0.51f);

                //draw missle base sprite normally
                spriteBatch.Draw(missleBaseTex, new Rectangle((int)pos.X, (int)pos.Y,
                                                              (int)size.X, (int)size.Y), null, 
                                 Color.White, 0.0f, missleBaseOrigin, SpriteEffects.None, 0.5f);
                //draw shadow
                spriteBatch.Draw(shadow, new Rectangle((int)pos.X-20, (int)pos.Y+24, 50, 50), null,
                                Color.White, 0, new Vector2(32, 32), SpriteEffects.None, .49f);

                if (shielded)
                {
                    // The shield is drawn 64 px wider and taller than the base, so 192 by 264.
                    int dim = 64;
                    // Only 3, 2 or 1 hits left draw a shield texture; any other count draws none
                    // even while Shielded is true.
                    switch (shieldHitsLeft)
                    {
                        case 3:
                            spriteBatch.Draw(Game1.maxShieldTex, new Rectangle((int)pos.X, (int)pos.Y,
                                                                         (int)size.X + dim, (int)size.Y + dim), null,
                                             Color.White, 0, new Vector2(128, 128), SpriteEffects.None, .4f);
                            break;
                        case 2:
                            spriteBatch.Draw(Game1.medShieldTex, new Rectangle((int)pos.X, (int)pos.Y,
                                                                         (int)size.X + dim, (int)size.Y + dim), null,
                                             Color.White, 0, new Vector2(128, 128), SpriteEffects.None, .4f);
                            break;
                        case 1:
                            spriteBatch.Draw(Game1.lowShieldTex, new Rectangle((int)pos.X, (int)pos.Y,
                                                                         (int)size.X + dim, (int)size.Y + dim), null,
                                             Color.White, 0, new Vector2(128, 128), SpriteEffects.None, .4f);
                            break;
                    }
                }
            }
        }
        public Vector2 MissleFirePos
        {
            get { return missleFirePos;}
            set { missleFirePos = value;}
        }

        public void MoveReticleLeft()
        {
            // Each call turns 0.07 rad, so from the starting -Pi/2 it takes 23 calls to reach
            // either limit, the last one clamped.
            armRot -= rotSpeed;
            if (armRot < MINROT)
            {
                armRot = MINROT;
            }
        }

        public void MoveReticleRight()
        {
            armRot += rotSpeed;
            if (armRot > MAXROT)
            {
                armRot = MAXROT;
            }
        }

        public void SetArmRotation(Vector2 dir)
        {
            // GetAngle gives the unsigned angle from +X in [0, Pi] and ignores the sign of dir.Y,
            // so negating it lands in the allowed range: (1, 1) and (1, -1) both give -Pi/4, (-1,
            // 0) gives -Pi, and a zero vector gives acos(0), so -Pi/2, straight up.
            armRot = -1 * GameHelpers.GetAngle(dir);
            if (armRot > MAXROT)
                armRot = MAXROT;

            if (armRot < MINROT)
                armRot = MINROT;
        }

        public void EnableLaser()
        {
            laserEnabled = true;
            laser.Energy = 100;
        }

        public void RemoveAllParticles()
        {

        }
    }
}
