/*
 * Holds one sprite particle that moves, spins, can fall under gravity, steps through animation
 * frames, fades, grows, and flags itself for removal when its life is spent. It reads its texture
 * data from ParticleManager.effectTextures by index, so that list must be filled before any
 * particle is built. The manager calls Update once per game frame and Draw while a SpriteBatch is
 * open, and drops the particle once removeMe is set.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace AirAssault
{
    public class Particle
    {
        Vector2 pos;
        Vector2 vel;

        /// <summary>
        /// When true, duration is a lifetime in milliseconds. When false, duration is a frame count
        /// and the particle ends after duration - 1 animation ticks.
        /// </summary>
        private bool byDuration;

        public int duration;
        public int anim;
        /// <summary>
        /// Time of the last animation tick. Update compares against it to pace frames and to decide
        /// when size grows.
        /// </summary>
        public int lastTime;
        public int textureIndex;

        /// <summary>
        /// Every constructor sets this to 0 and Update never changes it, so the lifetime check
        /// counts from the particle's first Update.
        /// </summary>
        public int startTime;
        public int currentTime;

        public Color tint;
        public float rot;
        public float spin;

        public bool removeMe;

        public int size;
        public int growthRate;

        public float layer;

        public bool fadeOut;
        public bool usesGravity;

        /// <summary>
        /// Takes its drawn size from the texture's frame width and has no velocity and no growth.
        /// usesGravity stays false.
        /// </summary>
        public Particle(float x, float y, float rotation, bool byDur, int dur, int tex, Color Tint, float angularVel, float Layer, bool FadeOut)
        {
            pos = new Vector2(x, y);
            vel = new Vector2(0, 0);
            rot = rotation;
            byDuration = byDur;
            duration = dur;
            textureIndex = tex;
            tint = Tint;
            anim = 0; lastTime = 0;

            startTime = 0;
            currentTime = 0;

            removeMe = false;

            spin = angularVel;

            size = ParticleManager.effectTextures[textureIndex].frameWidth;
            growthRate = 0;

            layer = Layer;

            fadeOut = FadeOut;
        }

        public Particle(float x, float y, float rotation, bool byDur, int dur, int tex, Color Tint, float angularVel, float xVel, float yVel, float Layer, bool FadeOut)
        {
            pos = new Vector2(x, y);
            vel = new Vector2(xVel, yVel);

            rot = rotation;

            byDuration = byDur;

            duration = dur;

            textureIndex = tex;
            tint = Tint;
            anim = 0; lastTime = 0;

            startTime = 0;
            currentTime = 0;

            removeMe = false;

            spin = angularVel;

            size = ParticleManager.effectTextures[textureIndex].frameWidth;
            growthRate = 0;

            layer = Layer;

            fadeOut = FadeOut;
        }

        public Particle(float x, float y, float rotation, bool byDur, int dur, int tex, Color Tint, float angularVel, float xVel, float yVel, int Size, int GrowthRate, float Layer, bool FadeOut)
        {
            pos = new Vector2(x, y);
            vel = new Vector2(xVel, yVel);

            rot = rotation;

            byDuration = byDur;

            duration = dur;

            textureIndex = tex;
            tint = Tint;
            anim = 0; lastTime = 0;

            startTime = 0;
            currentTime = 0;

            removeMe = false;

            spin = angularVel;

            size = Size;
            growthRate = GrowthRate;

            layer = Layer;

            fadeOut = FadeOut;
        }

        /// <summary>
        /// The only constructor that sets usesGravity; the others leave it false.
        /// </summary>
        public Particle(float x, float y, float rotation, bool byDur, int dur, int tex, Color Tint, float angularVel, float xVel, float yVel, int Size, int GrowthRate, float Layer, bool FadeOut, bool UsesGravity)
        {
            pos = new Vector2(x, y);
            vel = new Vector2(xVel, yVel);

            rot = rotation;

            byDuration = byDur;

            duration = dur;

            textureIndex = tex;
            tint = Tint;
            anim = 0; lastTime = 0;

            startTime = 0;
            currentTime = 0;

            removeMe = false;

            spin = angularVel;

            size = Size;
            growthRate = GrowthRate;

            layer = Layer;

            fadeOut = FadeOut;

            usesGravity = UsesGravity;
        }

        public void Update(int time)
        {
            currentTime += time;

            // Animation, fade and growth advance only on ticks, which fire once more than 47 ms
            // has built up since the last one, so their pace does not depend on the frame rate.
            if (currentTime - lastTime > 47)
            {
                anim += 1; // advance to next frame if there is more than one frame
                lastTime = currentTime;

                if (fadeOut)
                {
                    if (duration != 0)
                    {
                        // Alpha falls linearly with elapsed time. With duration 500 and
                        // currentTime 250, scale is 0.5 and alpha becomes 127. Past duration the
                        // value goes negative and is clamped to 0.
                        float scale = 1 - ((float)currentTime / duration);
                        float newA = 255 * scale;


                        tint.A = (byte)Math.Max(newA, 0f);
                    }
                    else
                    {
                        // With no duration to scale by, alpha drops by 8 per tick, reaching 0 from
                        // 255 after 32 ticks.
                        tint.A = (byte)Math.Max(tint.A - 8, 0);
                    }
                }
            }

            if (usesGravity)
            {
                // Gravity and movement are applied per call rather than per millisecond, so their
                // speed follows the frame rate.
                vel += new Vector2(0, 0.1f); // accelleration
            }

            pos += vel;
            rot += spin;

            // True right after a tick, so size grows by growthRate once per animation tick.
            if (currentTime == lastTime)
            {
                size += growthRate;
            }

            if (byDuration)
            {
                // With duration 500, the particle goes on the first call where currentTime exceeds
                // 500.
                if (currentTime - startTime > duration)
                {
                    removeMe = true;
                    return;
                }
            }else
            {
                // In frame-count mode with duration 5, the particle is removed on the tick that
                // sets anim to 4.
                if (anim >= (duration - 1))
                {
                    removeMe = true;
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Draws a size-by-size square at pos, cutting frame anim % frames out of the
            // horizontal strip. The origin at the frame centre makes rotation turn about that
            // centre.
            spriteBatch.Draw(ParticleManager.effectTextures[textureIndex].tex, new Rectangle((int)pos.X, (int)pos.Y, size, size), new Rectangle(((anim % ParticleManager.effectTextures[textureIndex].frames) * ParticleManager.effectTextures[textureIndex].frameWidth), 0, ParticleManager.effectTextures[textureIndex].frameWidth, ParticleManager.effectTextures[textureIndex].frameHeight), tint, rot, ParticleManager.effectTextures[textureIndex].origin, SpriteEffects.None, layer);
        }
    }
}
