/*
 * Keeps a 2D view position that eases toward a focus point and turns it into a sprite transform.
 * Callers set the focus through SetFocus or the focus properties, call Update each frame to move
 * pos part of the way there, and then pass the result of GetTransformation to drawing. Locking one
 * axis stops easing on it and clamps the other axis to the open range between the two bounds.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace AirAssault
{
    public class Camera2D
    {
        private float zoom;        
        public Matrix transform;
        public Vector2 pos;
        private float rotation;
        private bool xLocked, yLocked;
        /// <summary>
        /// Both axes share these bounds: with yLocked they limit X, and with xLocked they limit Y.
        /// Both ends are exclusive, so a value equal to a bound is pushed one unit inside.
        /// </summary>
        private int lowerBound, higherBound;
        private Vector2 focus;
        
        public Camera2D(float x, float y, bool LockX, bool LockY, int lowBound, int highBound)
        {
            zoom = 1.0f;
            rotation = 0.0f;
            pos = new Vector2(x, y);
            xLocked = LockX;
            yLocked = LockY;
            lowerBound = lowBound;
            higherBound = highBound;
        }
 
        public float Zoom
        {
            get 
            { 
                return zoom;
            }
            set 
            { 
                zoom = value; 
                // Any value under 0.1, including a negative one, becomes 0.1, which keeps the
                // scale positive.
                if(zoom < 0.1f)
                {
                    zoom = 0.1f;
                }
            }
        }
 
        public void Move(Vector2 amount)
        {
            pos += amount;
        }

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
 
        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        // Update the camera position
        public void Update(GameTime gameTime)
        {
            //Iterate towards that point
            if (!xLocked)
            {
                // With yLocked, X eases only while it lies strictly inside the bounds. A value
                // clamped to higherBound - 1 is still inside, so easing resumes on the next frame.
                if(!yLocked || (pos.X < higherBound && pos.X > lowerBound))
                {
                    // Each step is a tenth of the remaining gap, cut toward zero. A gap of 100
                    // moves 10, but a gap of 9 moves 0, so the camera stops less than 10 units
                    // short of the focus.
                    pos.X += (int)((focus.X - pos.X) * 0.1f);
                }
            }

            if (!yLocked)
            {
                if (!xLocked || (pos.Y < higherBound && pos.Y > lowerBound))
                {
                    pos.Y += (int)((focus.Y - pos.Y) * 0.1f);
                }
            }

            //Keep camera within the bounds if it's locked
            if(xLocked)
            {
                // Clamping runs after easing, so an overshoot is pulled back in the same frame.
                // With a higherBound of 500, the largest allowed value is 499.
                if (pos.Y >= higherBound)
                {
                    pos.Y = higherBound - 1;
                }

                if (pos.Y <= lowerBound)
                {
                    pos.Y = lowerBound + 1;
                }
            }

            if (yLocked)
            {
                if (pos.X >= higherBound)
                {
                    pos.X = higherBound - 1;
                }

                if (pos.X <= lowerBound)
                {
                    pos.X = lowerBound + 1;
                }
            }
        }
        
        public void SetFocus(Vector2 focalPoint)
        {
            focus.X = focalPoint.X;
            focus.Y = focalPoint.Y;
        }

        public Vector2 Focus
        {
            get
            {
                return focus;    
            }
            set
            {
                focus = value;
            }
        }

        public float xFocus
        {
            get
            {
                return focus.X;
            }
            set
            {
                focus.X = value;
            }
        }

        public float yFocus
        {
            get
            {
                return focus.Y;
            }
            set
            {
                focus.Y = value;
            }
        }
        
        public Matrix GetTransformation(GraphicsDevice graphicsDevice)
        {
            // The matrix scales, rotates about the origin, then shifts so that pos times zoom
            // lands on the viewport centre. For example, an 800x480 viewport with pos (400,100)
            // and zoom 2 gives a shift of (-400,40), which puts pos at (400,240) when rotation is
            // zero. The result is also stored in the public transform field.
            transform =
              Matrix.CreateScale(new Vector3(zoom, zoom, 0)) *
              Matrix.CreateRotationZ(rotation) *
              Matrix.CreateTranslation(new Vector3(graphicsDevice.Viewport.Width * 0.5f - pos.X * zoom , graphicsDevice.Viewport.Height * 0.5f - pos.Y * zoom, 0));            
            return transform;
        }


    }
}
