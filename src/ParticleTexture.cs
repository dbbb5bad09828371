/*
 * Describes a particle sprite sheet laid out as equal frames side by side, and derives one frame's
 * size and its centre for drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace AirAssault
{
    public class ParticleTexture
    {
        public Texture2D tex;

        public int frames;

        public string name;

        public int frameWidth;
        public int frameHeight;

        public Vector2 origin;

        public ParticleTexture(Texture2D Tex, int Frames, string name)
        {
            tex = Tex;
            frames = Frames;

            this.name = name;

            // Integer division, so Frames must be at least 1. A 128-wide texture with 4 frames
            // gives frameWidth 32 and an origin x of 16.
            frameWidth = tex.Width / frames;
            frameHeight = tex.Height;

            origin = new Vector2(frameWidth / 2, frameHeight / 2);
        }
    }
}
