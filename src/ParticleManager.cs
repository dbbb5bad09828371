/*
 * Keeps a shared texture table and two live particle lists, one per blend mode, as static state.
 * Initialize must run first: it builds the texture list, whose positions are the texture indices
 * particles use, and replaces both particle lists with empty ones. Each frame, Update advances
 * every particle and drops finished ones, and each Draw method renders one list into the caller's
 * SpriteBatch. The effect helpers spawn batches of randomized particles through the AddParticle
 * overloads.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Collections.Generic;

namespace AirAssault
{
    public static class ParticleManager
    {
        /// <summary>
        /// A particle's tex value is its index into this list, so entries must keep their order.
        /// Index 4 is Fire, which the fire effects below use directly.
        /// </summary>
        public static List<ParticleTexture> effectTextures;
        private static List<Particle> particleList; // regular blend state particles
        private static List<Particle> abParticles; // blendState.AlphaBlend particles

        public static void Initialize(ContentManager Content)
        {
            effectTextures = new List<ParticleTexture>();
            particleList = new List<Particle>();
            abParticles = new List<Particle>();

            effectTextures.Add(new ParticleTexture(Game1.debugTexture, 1, "debug"));
            effectTextures.Add(new ParticleTexture(Content.Load<Texture2D>("Particles/Star4"), 1, "Twinkle"));
            effectTextures.Add(new ParticleTexture(Content.Load<Texture2D>("Particles/smoke"), 1, "smoke"));
            effectTextures.Add(new ParticleTexture(Content.Load<Texture2D>("Particles/smokeRainbow"), 1, "RainbowSmoke"));
            effectTextures.Add(new ParticleTexture(Content.Load<Texture2D>("Particles/Fire"), 1, "Fire"));
            effectTextures.Add(new ParticleTexture(Content.Load<Texture2D>("Particles/Flower2"), 1, "Flower"));
            effectTextures.Add(new ParticleTexture(Content.Load<Texture2D>("Particles/Star"), 1, "Star"));
            effectTextures.Add(new ParticleTexture(Content.Load<Texture2D>("Particles/whiteSmoke"), 1, "White Smoke"));
        }

        public static void Update(GameTime gameTime) // also handles physics
        {
            for (int j = 0; j < particleList.Count; j++)
            {
                particleList[j].Update(gameTime.ElapsedGameTime.Milliseconds);

                if (particleList[j].removeMe)
                {
                    // Stepping j back after RemoveAt keeps the next particle, which slides into
                    // slot j, from being skipped.
                    particleList.RemoveAt(j);
                    j--;
                }
            }

            for (int j = 0; j < abParticles.Count; j++)
            {
                abParticles[j].Update(gameTime.ElapsedGameTime.Milliseconds);

                if (abParticles[j].removeMe)
                {
                    abParticles.RemoveAt(j);
                    j--;
                }
            }

        }

        /// <summary>
        /// Draws only the list filled when alphaBlend is false. The method neither begins nor ends
        /// the batch, so it draws with whatever blend state the caller began it with.
        /// </summary>
        public static void DrawNonPremultiplied(SpriteBatch spriteBatch)
        {
            for (int j = 0; j < particleList.Count; j++)
            {
                particleList[j].Draw(spriteBatch);
            }
        }

        public static void DrawAlphaBlended(SpriteBatch spriteBatch)
        {
            for (int j = 0; j < abParticles.Count; j++)
            {
                abParticles[j].Draw(spriteBatch);
            }
        }

        /// <summary>
        /// Empties both lists but keeps the texture table, so no reload is needed.
        /// </summary>
        public static void ClearAllParticles()
        {
            particleList.Clear();
            abParticles.Clear();
        }

        /// <summary>
        /// Each overload passes its arguments to the matching Particle constructor. It puts the
        /// particle in abParticles when alphaBlend is true, otherwise in particleList.
        /// </summary>
        public static void AddParticle(float x, float y, float rotation, bool byDur, int dur, int tex, Color Tint, float angularVel, float layer, bool fadeOut, bool alphaBlend)
        {
            if (alphaBlend)
            {
                abParticles.Add(new Particle(x, y, rotation, byDur, dur, tex, Tint, angularVel, layer, fadeOut));
            }
            else
            {
                particleList.Add(new Particle(x, y, rotation, byDur, dur, tex, Tint, angularVel, layer, fadeOut));
            }
        }

        public static void AddParticle(float x, float y, float rotation, bool byDur, int dur, int tex, Color Tint, float angularVel, float xVel, float yVel, float layer, bool fadeOut, bool alphaBlend)
        {
            if (alphaBlend)
            {
                abParticles.Add(new Particle(x, y, rotation, byDur, dur, tex, Tint, angularVel, xVel, yVel, layer, fadeOut));
            }
            else
            {
                particleList.Add(new Particle(x, y, rotation, byDur, dur, tex, Tint, angularVel, xVel, yVel, layer, fadeOut));
            }
        }

        public static void AddParticle(float x, float y, float rotation, bool byDur, int dur, int tex, Color Tint, float angularVel, float xVel, float yVel, int Size, int GrowthRate, float layer, bool fadeOut, bool alphaBlend)
        {
            if (alphaBlend)
            {
                abParticles.Add(new Particle(x, y, rotation, byDur, dur, tex, Tint, angularVel, xVel, yVel, Size, GrowthRate, layer, fadeOut));
            }
            else
            {
                particleList.Add(new Particle(x, y, rotation, byDur, dur, tex, Tint, angularVel, xVel, yVel, Size, GrowthRate, layer, fadeOut));
            }
        }

        /// <summary>
        /// Only this overload can turn on gravity.
        /// </summary>
        public static void AddParticle(float x, float y, float rotation, bool byDur, int dur, int tex, Color Tint, float angularVel, float xVel, float yVel, int Size, int GrowthRate, float layer, bool fadeOut, bool useGravity, bool alphaBlend)
        {
            if (alphaBlend)
            {
                abParticles.Add(new Particle(x, y, rotation, byDur, dur, tex, Tint, angularVel, xVel, yVel, Size, GrowthRate, layer, fadeOut, useGravity));
            }
            else
            {
                particleList.Add(new Particle(x, y, rotation, byDur, dur, tex, Tint, angularVel, xVel, yVel, Size, GrowthRate, layer, fadeOut, useGravity));
            }
        }

        #region explosion and weapon effects

        public static void AddTwinkleEffect(float x, float y)
        {
            int size = 32; // texture size
            Color tint = Color.YellowGreen;
            int tex = (int)ParticleTypes.TWINKLE; int xv = 65; int yv = 65;
            int particles = 25;
            int dur = 500;

            for (int i = 0; i < particles; i++)
            {
                // Spawns 25 particles with spin from -1.0 to 1.0, horizontal speed from -6.5 to
                // 6.4 and vertical speed from -6.5 to -2.1. Each starts moving up before gravity
                // pulls it down, and all fade over 500 ms in the alpha-blended list.
                AddParticle(x, y, 0f, true, dur, tex, tint, Game1.randomNumber.Next(-10, 11) / 10f, Game1.randomNumber.Next(-xv, xv) / 10f, Game1.randomNumber.Next(-yv, -20) / 10f, size, 0, .1f, true, false, true);
            }
        }

        public static void AddRainbowExplosionEffect(float x, float y)
        {
            int size = 20;

            int tex = (int)ParticleTypes.TWINKLE; int xv = 6; int yv = 5;
            int particles = 20;
            int dur = 500;

            for (int i = 0; i < particles; i++)
            {
                // Each of the 20 particles gets its own random rainbow tint and a velocity from
                // -6.0 to 5.9 across and -5.0 to 4.9 down. They burst in all directions and then
                // fall under gravity.
                AddParticle(x, y, 0f, true, dur, tex, GameHelpers.GenerateRandomRainbowColor(), Game1.randomNumber.Next(-10, 11) / 10f, Game1.randomNumber.Next((-1 * xv) * 10, xv * 10) / 10f, Game1.randomNumber.Next((-1 * yv) * 10, yv * 10) / 10f, size, 0, .1f, true, true, true);
            }
        }

        public static void AddColumnFireExplosion(float x, float y, float width, float height)
        {
            int particles = 50;

            float minX, minY;
            int dur = 1000;

            float layer = 0.29f;

            // Vertical gap between successive particles. With height 100 and 50 particles it is 2,
            // so particle j starts 2*j pixels above y and the last one at y - 98.
            float dX = (height / particles);

            for (int j = 0; j < particles; j++)
            {
                // Spreads particles across the width, centred on x. The random fraction runs from
                // 0.00 to 1.00, so with x 200 and width 40 the start lies between 180 and 220.
                minX = x - (width / 2) + Game1.randomNumber.Next(0, 101) / 100f * (width);
                minY = (y - dX * (j)); // rise up dX pixels for each particle already completed

                float velX = Game1.randomNumber.Next(-50, 50) / 100f;

                // Uses the Fire texture (index 4) at size 40, growing by 2 per tick. Each particle
                // rises 4 pixels per call with a sideways drift of -0.5 to 0.49 and fades over
                // 1000 ms in the non-alpha-blended list.
                AddParticle(minX, minY, GameHelpers.GenerateRandomAngle(), true, dur, 4, Color.White, 0.1f, velX, -4f, 40, 2, layer, true, false, false);
            }
        }

        public static void AddMissileExplosion(float x, float y, int particleCount) // spawns a bunch of fire particles
        {
            int particles = particleCount;

            int dur = 600;
            float layer = 0.29f;

            for (int j = 0; j < particles; j++)
            {
                // Each axis gets a speed from -1.00 to 0.99, so the fire spreads slowly in all
                // directions from (x, y).
                float vX = Game1.randomNumber.Next(-100, 100) / 100f;
                float vY = Game1.randomNumber.Next(-100, 100) / 100f;

                // Size 28 growing by 2 per tick, with a 600 ms lifetime, fade, no gravity, in the
                // non-alpha-blended list.
                AddParticle(x, y, GameHelpers.GenerateRandomAngle(), true, dur, 4, Color.White, 0.1f, vX, vY, 28, 2, layer, true, false, false);
            }
        }

        #endregion
    }
}
