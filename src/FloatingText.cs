/*
 * Keeps a static list of short-lived text popups that rise, fade and expire. Initialize creates
 * the list and must run before the other methods. QueueMessage adds an entry at a screen point
 * with a duration in milliseconds. Update adds elapsed time to each entry and lifts it one pixel
 * per call unless it is frozen. It also sets text and shadow alpha from the fade flags and removes
 * entries whose time has run out. Draw renders each remaining entry as a black shadow plus the
 * tinted text, with Y lowered by the rise so far.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AirAssault
{
    public static class FloatingText
    {
        /// <summary>
        /// Created by Initialize. The other static members use it, so Initialize must run first.
        /// </summary>
        static List<FloatingMSG> msgList;

        /// <summary>
        /// One popup's state. Height holds how many pixels it has risen, which Draw subtracts from
        /// its Y.
        /// </summary>
        class FloatingMSG
        {
            Point pos;
            int floatingTextLevel;
            string message;
            int duration, currentTime;
            Color color, shadow;
            bool fadeIn, fadeOut, peakReached;
            bool bigMessage, isFrozen;

            public FloatingMSG(int x, int y, string Message, int Duration, Color textColor, bool FadeIn, bool FadeOut)
            {
                pos = new Point(x, y);
                floatingTextLevel = 0;
                message = Message;
                duration = Duration;
                color = textColor;
                shadow = Color.Black;
                fadeIn = FadeIn;
                fadeOut = FadeOut;
                // A fading-in message starts with transparent text. The shadow keeps its alpha
                // until the first Update sets both.
                if (fadeIn)
                    color.A = 0;
                peakReached = false;
            }

            /// <summary>
            /// Same as the other constructor, plus the big-font and frozen flags, which the shorter
            /// one leaves false.
            /// </summary>
            public FloatingMSG(int x, int y, string Message, int Duration, Color textColor, bool FadeIn, bool FadeOut, bool big, bool frozen)
            {
                pos = new Point(x, y);
                floatingTextLevel = 0;
                message = Message;
                duration = Duration;
                color = textColor;
                shadow = Color.Black;
                fadeIn = FadeIn;
                fadeOut = FadeOut;
                if (fadeIn)
                    color.A = 0;
                peakReached = false;
                bigMessage = big;
                isFrozen = frozen;
            }

            public Point Pos
            {
                get { return pos; }
                set { pos = value; }
            }

            public int xPos
            {
                get { return pos.X; }
                set { pos.X = value; }
            }

            public int yPos
            {
                get { return pos.Y; }
                set { pos.Y = value; }
            }

            public string Message
            {
                get { return message; }
                set { message = value; }
            }

            public int Duration
            {
                get { return duration; }
                set { duration = value; }
            }

            public int CurrentTime
            {
                get { return currentTime; }
                set { currentTime = value; }
            }

            public Color Tint
            {
                get { return color; }
                set { color = value; }
            }

            public Color Shadow
            {
                get { return shadow; }
                set { shadow = value; }
            }

            public byte Red
            {
                get { return color.R; }
                set { color.R = value; }
            }

            public byte Green
            {
                get { return color.G; }
                set { color.G = value; }
            }

            public byte Blue
            {
                get { return color.B; }
                set { color.B = value; }
            }

            public byte Alpha
            {
                get { return color.A; }
                set { color.A = value; }
            }

            public byte ShadowAlpha
            {
                get { return shadow.A; }
                set { shadow.A = value; }
            }

            public bool FadeIn
            {
                get { return fadeIn; }
                set { fadeIn = value; }
            }

            public bool FadeOut
            {
                get { return fadeOut; }
                set { fadeOut = value; }
            }

            public bool PeakReached
            {
                get { return peakReached; }
                set { peakReached = value; }
            }

            public int Height
            {
                get { return floatingTextLevel; }
                set { floatingTextLevel = value; }
            }

            public bool BigMessage
            {
                get { return bigMessage; }
                set { bigMessage = value; }
            }

            public bool IsFrozen
            {
                get { return isFrozen; }
                set { isFrozen = value; }
            }
        }



        public static void Initialize()
        {
            msgList = new List<FloatingMSG>();
        }

        public static void Update(GameTime time)
        {
            // Uses an index loop instead of foreach because entries are removed during the pass.
            for (int i = 0; i < msgList.Count; i++)
            {
                msgList[i].CurrentTime += time.ElapsedGameTime.Milliseconds;

                // The rise is counted per Update, not per millisecond, so its speed depends on the
                // frame rate. For example, 60 Updates lift a message 60 pixels.
                if (!msgList[i].IsFrozen)
                    msgList[i].Height += 1;

                // Fade-in covers the first half of the duration. With Duration 1000 and
                // CurrentTime 250, amt = 250 / 500 = 0.5, so alpha becomes 127. Shadow alpha
                // follows so the shadow never shows without its text.
                if (msgList[i].FadeIn && msgList[i].CurrentTime < msgList[i].Duration / 2)
                {
                    float amt = msgList[i].CurrentTime / (msgList[i].Duration / 2f);
                    float alpha = (255 * amt);
                    msgList[i].Alpha = (byte)alpha;
                    msgList[i].ShadowAlpha = (byte)alpha;
                }

                // Fade-out mirrors fade-in over the second half. At 750 of 1000, amt = 1 - 250 /
                // 500 = 0.5, giving alpha 127. Past the duration amt would go negative, so it is
                // clamped and the byte cast gets 0. The test uses integer Duration / 2, so for
                // Duration 1001 the halfway point is 500.
                if (msgList[i].FadeOut && msgList[i].CurrentTime > msgList[i].Duration / 2)
                {
                    float amt = 1 - ((msgList[i].CurrentTime - msgList[i].Duration / 2f) / (msgList[i].Duration / 2f));
                    if (amt < 0)
                        amt = 0;
                    float alpha = (255 * amt);
                    msgList[i].Alpha = (byte)alpha;
                    msgList[i].ShadowAlpha = (byte)alpha;
                }

                // Stepping i back after RemoveAt keeps the entry that shifted into slot i from
                // being skipped.
                if (msgList[i].CurrentTime > msgList[i].Duration)
                {
                    msgList.RemoveAt(i);
                    i--;
                    continue;
                }
            }
        }

        public static void Draw(SpriteBatch spriteBatch, SpriteFont font, SpriteFont bigFont, Vector2 camPos)
        {
            // Each entry is drawn twice: a shadow offset down and right (2 px for big text, 1 px
            // otherwise), then the tinted text on top.
            for (int i = 0; i < msgList.Count; i++)
            {
                if (msgList[i].BigMessage)
                {
                    spriteBatch.DrawString(bigFont, msgList[i].Message , new Vector2(msgList[i].xPos + 2, msgList[i].yPos - msgList[i].Height + 2), msgList[i].Shadow, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.008f);
                    spriteBatch.DrawString(bigFont, msgList[i].Message, new Vector2(msgList[i].xPos, msgList[i].yPos - msgList[i].Height), msgList[i].Tint, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.008f);
                }
                else
                {
                    // Small text puts its shadow at depth 0.009 and the text at 0.008, so a
                    // depth-sorted batch keeps the shadow behind.
                    spriteBatch.DrawString(font, msgList[i].Message, new Vector2(msgList[i].xPos + 1, msgList[i].yPos - msgList[i].Height + 1), msgList[i].Shadow, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.009f);
                    spriteBatch.DrawString(font, msgList[i].Message, new Vector2(msgList[i].xPos, msgList[i].yPos - msgList[i].Height), msgList[i].Tint, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.008f);
                }
            }
        }

        /// <summary>
        /// A plain message has no fading, so the color's own alpha lasts the whole duration, and it
        /// rises every Update.
        /// </summary>
        public static void QueueMessage(int x, int y, int duration, string msg, Color color)
        {
            FloatingMSG tempMsg = new FloatingMSG(x, y, msg, duration, color, false, false);

            msgList.Add(tempMsg);
        }

        public static void QueueMessage(int x, int y, int duration, string msg, Color color, bool fadeIn, bool fadeOut)
        {
            FloatingMSG tempMsg = new FloatingMSG(x, y, msg, duration, color, fadeIn, fadeOut);

            msgList.Add(tempMsg);
        }

        public static void QueueMessage(int x, int y, int duration, string msg, Color color, bool fadeIn, bool fadeOut, bool bigText, bool frozen)
        {
            FloatingMSG tempMsg = new FloatingMSG(x, y, msg, duration, color, fadeIn, fadeOut, bigText, frozen);

            msgList.Add(tempMsg);
        }

        /// <summary>
        /// Removes from the end backward so no entries shift. The list itself is kept for later
        /// messages.
        /// </summary>
        public static void ClearAllMessages()
        {
            for (int i = msgList.Count - 1; i >= 0; i--)
            {
                msgList.RemoveAt(i);
            }
        }
    }
}
