/*
 * Runs the menu's background show: a missile every two seconds and a target every half second,
 * each list capped at ten, with missiles destroying the targets they touch. Update spawns,
 * advances rockets and collides them against targets, then advances targets and drops those that
 * leave the screen. Draw renders rockets first, then targets.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace AirAssault
{
    class MainMenuStuff
    {
        List<Rocket> rocketList;
        List<FlyingObject> targetList;

        int currentTime = 0;
        int missileTime = 0;
        int targetTime = 0;

        int maxTargets = 10;
        int maxMissiles = 10;

        public MainMenuStuff()
        {
            targetList = new List<FlyingObject>();
            rocketList = new List<Rocket>();
        }

        public void Update(GameTime gameTime)
        {
            currentTime += gameTime.ElapsedGameTime.Milliseconds;

            // Timers compare against the accumulated clock, so a long frame still produces at most
            // one spawn of each kind per call.
            if(currentTime - missileTime > 2000)
            {
                AddMissile();
                missileTime = currentTime;
            }

            if(currentTime - targetTime > 500)
            {
                AddTarget();
                targetTime = currentTime;
            }

            //Update other stuff.
            for (int i = 0; i < rocketList.Count; i++)
            {
                rocketList[i].Update(gameTime);
                // A hit removes the target with RemoveAt and steps j back so the next target, now
                // at j, is not skipped; one rocket can destroy several targets in the same frame.
                for (int j = 0; j < targetList.Count; j++)
                {
                    if (rocketList[i].HasCollided(targetList[j].Pos, targetList[j].Radius))
                    {
                        ParticleManager.AddRainbowExplosionEffect(targetList[j].Pos.X, targetList[j].Pos.Y);
                        ParticleManager.AddMissileExplosion(targetList[j].Pos.X, targetList[j].Pos.Y, 50);
                        Game1.explosionSound.Play(Game1.StandardVolume - 0.2f, 0, GameHelpers.GetPanValue(targetList[j].Pos));

                        targetList.RemoveAt(j);
                        j--;

                        rocketList[i].IsExpoded = true;
                    }
                }

                // Rockets leave the list once exploded or more than 200 pixels above the top; i--
                // keeps the loop on the element that shifted into this slot.
                if (rocketList[i].Pos.Y < -200 || rocketList[i].IsExpoded)
                {
                    rocketList.RemoveAt(i);
                    i--;
                }
            }

            for (int i = 0; i < targetList.Count; i++)
            {
                targetList[i].Update(gameTime);

                // Targets are culled 200 pixels beyond either side, past their 100-pixel spawn
                // offset, so new ones are not removed at once.
                if (targetList[i].Pos.X > Game1.ScreenWidth + 200 ||
                    targetList[i].Pos.X < -200)
                {
                    targetList.RemoveAt(i);
                    i--;
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < rocketList.Count; i++)
            {
                rocketList[i].Draw(spriteBatch, Game1.showcard18pt, Game1.missle1texture);
            }

            for (int i = 0; i < targetList.Count; i++)
            {
                targetList[i].Draw(spriteBatch, Game1.showcard18pt);
            }
        }

        private void AddMissile()
        {
            if (rocketList.Count < maxMissiles)
            {
                Vector2 start = new Vector2(Game1.ScreenWidth / 2f, Game1.ScreenHeight + 100);
                // The heading is computed from the bottom centre to a random point 200 pixels
                // above the screen, while the rocket itself starts at a separate random x on the
                // bottom edge.
                Vector2 end = new Vector2(Game1.randomNumber.Next(Game1.TitleSafeArea.Left, Game1.TitleSafeArea.Right), -200);
                float angle = GameHelpers.GetAngle(start, end);

                // Next(0, 10) yields 0 to 9, so about one missile in ten gets true as its last
                // argument.
                int x = Game1.randomNumber.Next(0, 10);

                if(x == 5)
                {
                    Rocket rocket = new Rocket(Game1.randomNumber.Next(Game1.TitleSafeArea.Left, Game1.TitleSafeArea.Right), Game1.ScreenHeight, angle, PlayerIndex.One, true);

                    rocketList.Add(rocket);
                }
                else
                {
                    Rocket rocket = new Rocket(Game1.randomNumber.Next(Game1.TitleSafeArea.Left, Game1.TitleSafeArea.Right), Game1.ScreenHeight, angle, PlayerIndex.One, false);

                    rocketList.Add(rocket);
                }
            }
        }

        private void AddTarget()
        {
            if (targetList.Count < maxTargets)
            {
                // Even chance of either side; heights stop 200 pixels above the safe-area bottom,
                // and Next(0, 4) picks one of indices 0 to 3.
                int left = Game1.randomNumber.Next(0, 2);

                if (left == 1)
                {
                    FlyingObject fly = new FlyingObject(-100, Game1.randomNumber.Next(Game1.TitleSafeArea.Top, Game1.TitleSafeArea.Bottom - 200), Game1.randomNumber.Next(0, 4));
                    targetList.Add(fly);
                }
                else
                {
                    FlyingObject fly = new FlyingObject(Game1.ScreenWidth + 100, Game1.randomNumber.Next(Game1.TitleSafeArea.Top, Game1.TitleSafeArea.Bottom - 200), Game1.randomNumber.Next(0, 4));
                    targetList.Add(fly);
                }
            }
        }
    }
}
