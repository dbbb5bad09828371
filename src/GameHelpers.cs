using System;
using System.Linq;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;

namespace AirAssault
{
    /// <summary>
    /// Shared math, colour and storage helpers. The storage methods open Game1.squeeContainer when
    /// it is null or disposed, and dispose it again before they return.
    /// </summary>
    public static class GameHelpers
    {
        public static Random randGen = new Random();
        private static string MyGameName = "FennoVoData";

        //return angle in radians from "new" object's position to target
        public static float GetAngle(Vector2 position, Vector2 target)
        {
            float angle = 0;
            //first normalize the direction of the turret to target
            Vector2 directionTurretToTarget = target - position;
            directionTurretToTarget = Vector2.Normalize(directionTurretToTarget);
            float dotProduct = Vector2.Dot(directionTurretToTarget, Vector2.UnitX);

            angle = (float)Math.Acos(dotProduct);
            if (target.Y > position.Y)
                angle = MathHelper.TwoPi - angle;

            // Together with the flip above, this gives a clockwise angle in 0..2Pi. For a target
            // straight below (+Y) the result is Pi/2.
            angle = MathHelper.TwoPi - angle;

            return angle;
        }

        //return true if these circles collided
        public static bool HasCirclesCollided(Vector2 firstObjPos, float firstObjRadius, 
                                              Vector2 secondObjPos, float secondObjRadius)
        {
            float d = Vector2.Distance(firstObjPos, secondObjPos);
            // The test is strict, so circles that only touch do not collide.
            if (d < firstObjRadius + secondObjRadius)
            {
                return true;
            }

            return false;
        }

        //Return the radian angle between unit-X and vec
        public static float GetAngle(Vector2 vec)
        {
            Vector2 vecX = new Vector2(1, 0);
            Vector2 vecAbs = new Vector2(vec.X, vec.Y);
            // A zero vector is not normalised, which would give NaN. The dot product is then 0, so
            // the result is Pi/2.
            if (vecAbs.X != 0 || vecAbs.Y != 0)
            {


                vecAbs = Vector2.Normalize(vecAbs);
            }
            // Acos gives 0..Pi, so the sign of Y is lost. (0,1) and (0,-1) both give Pi/2.
            float theta = (float)(Math.Acos(Vector2.Dot(vecAbs, vecX)));


            return theta;
        }

        //Return the counter-clockwise radian angle between unit-X and vec
        public static float GetThumbstickAngle(Vector2 vec)
        {
            Vector2 vecX = new Vector2(1, 0);
            Vector2 vecN = new Vector2(vec.X, vec.Y);
            if (vecN.X != 0 || vecN.Y != 0)
            {
                vecN = Vector2.Normalize(vecN);
            }
            float theta = (float)(Math.Acos(Vector2.Dot(vecN, vecX)));
            // Positive Y (screen down, thumbstick up is negative) is mirrored into Pi..2Pi.
            if (vec.Y > 0)
                theta = MathHelper.TwoPi - theta;


            return theta;
        }

        //Turn a radian angle into a vector
        public static Vector2 GetVectorFromRotation(float rot)
        {
            return new Vector2(0, 0) { X = (float)Math.Cos(rot), Y = (float)Math.Sin(rot) };
        }

        public static float GenerateRandomAngle()
        {
            // This gives 0.00 to 6.27 in steps of 0.01, just short of 2Pi.
            return randGen.Next(0, 628) / 100.0f;
        }

        public static bool CircleRectangleCollision(Vector2 pt, float radius, Rectangle rect)
        {
            // Get the x distance from the center of the circle
            // to the middle of the rectangle
            Vector2 circleDistance = new Vector2(0, 0);
            circleDistance.X = Math.Abs(pt.X - rect.X - rect.Width / 2f);
            circleDistance.Y = Math.Abs(pt.Y - rect.Y - rect.Height / 2f);

            // We can quickly determine the distance between the shapes and say that the circle
            // and rectangle cannot be colliding if one of the distances is longer that the 
            // offset of the rectangle plus the radius of the circle
            if (circleDistance.X > (rect.Width / 2f + radius))
            {
                return false;
            }
            if (circleDistance.Y > (rect.Height / 2f + radius))
            {
                return false;
            }
            // if the x is less than the width or the y is less than the height then they will be colliding in some way
            if (circleDistance.X <= (rect.Width / 2f))
            {
                // The centre is within the rectangle's span on one axis, and the earlier checks
                // hold on the other axis, so an edge overlaps.
                return true;
            }
            if (circleDistance.Y <= (rect.Height / 2f))
            {
                return true;
            }

            // There is a better case where they won't be colliding but we will still have a positive value
            // Check to see if the corner of the rectangle is hitting the circle
            float cornerDistance = (float)Math.Pow(circleDistance.X - rect.Width / 2f, 2) +
                                   (float)Math.Pow(circleDistance.Y - rect.Height / 2f, 2);

            float radiusSquared = (float)Math.Pow(radius, 2);
            if (cornerDistance <= radiusSquared)
            {
                return true;
            }

            // They are absolutely not colliding
            return false;
        }

        public static float DistancePointToSegment(Vector2 pt, Vector2 lineStart, Vector2 lineEnd)
        {
            var segmentLengthSquared = (lineEnd.X - lineStart.X) * (lineEnd.X - lineStart.X) + 
                                       (lineEnd.Y - lineStart.Y) * (lineEnd.Y - lineStart.Y);
            // Past either end, the nearest end is the nearest point of the segment.
            var t = ((pt.X - lineStart.X) * (lineEnd.X - lineStart.X) + (pt.Y - lineStart.Y) * (lineEnd.Y - lineStart.Y)) / segmentLengthSquared;
            if (t < 0 || t > 1)
                return Math.Min(Vector2.Distance(pt, lineStart), Vector2.Distance(pt, lineEnd));
            // This is the 2D cross product divided by the squared length, giving the distance to
            // the line through both points. Equal endpoints divide by zero.
            var v = ((lineStart.Y - pt.Y) * (lineEnd.X - lineStart.X) - (lineStart.X - pt.X) * (lineEnd.Y - lineStart.Y)) / segmentLengthSquared;
            var length = Math.Abs(v) * Math.Sqrt(segmentLengthSquared);
            return (float)length;
        }


        //Returns a pan value between -1 (left) and 1 (right) for the listener.
        //Good for a pseudo stereo effects manager
        public static float GetPanValue(Vector2 pos)
        {
            //if to the right of the player, do one calculation, if to the left of the player
            //do another calculation
            float pan = 0;
            // 640 is treated as the horizontal centre. x = 960 gives 0.5, and x = 320 gives -(1 -
            // 0.5) = -0.5.
            if(pos.X > 640f)
            {
                float panNum = pos.X - 640f;
                pan = panNum / 640f;
            }
            else //to the left
            {
                pan = pos.X / 640f;
                pan = 1.0f - pan;
                pan *= -1.0f;
            }

            //don't surpass the max values for pan on the balance scale
            if(pan < -1.0f)
                pan = -1.0f;

            if(pan > 1.0f)
                pan = 1.0f;
            return pan;
        }

        //The value returned will be in radians per second so it is useful to use in rotating sprites
        //This returned rotation spin value is for a runner's perspective of the target
        public static float CalculateSpin(Vector2 velocity, Vector2 stationaryObjPos, 
                                         Vector2 movingObjPos)
        {
            //grab angle between runner position and target position
            float theta = GetAngle(stationaryObjPos, movingObjPos);

            //calculate magnitudes
            float magV = velocity.Length();
            float magR = Vector2.Distance(stationaryObjPos, movingObjPos);

            //calculate spin
            float spin = (magV * (float)Math.Sin(theta)) / magR;

            return spin;
        }

        //RGB color generator
        public static Color GenerateRandomColor()
        {
            byte redVlaue = (byte)Game1.randomNumber.Next(0, 256);
            byte blueValue = (byte)Game1.randomNumber.Next(0, 256);
            byte greenValue = (byte)Game1.randomNumber.Next(0, 256);

            Color randomColor = new Color((int)redVlaue, (int)blueValue, (int)greenValue);

            return randomColor;
        }
        //Rainbow color generator
        public static Color GenerateRandomRainbowColor()
        {
            int colorNum = randGen.Next(0, 7);

            switch (colorNum)
            {
                case 0:
                    return Color.Red;
                case 1:
                    return Color.Orange;
                case 2:
                    return Color.Yellow;
                case 3:
                    return Color.Green;
                case 4:
                    return Color.Blue;
                case 5:
                    return Color.Indigo;
                case 6:
                    return Color.Violet;
                default:
                    return Color.White;
            }
        }

        //Color generator for colors similar to fire
        public static Color GenerateRandomFireColor()
        {
            byte redValue = 255;
            byte greenValue = (byte)Game1.randomNumber.Next(0, 256);
            byte blueValue = 0;

            Color randomColor = new Color((int)redValue, (int)greenValue, (int)blueValue);

            return randomColor;
        }

        //PlayerSavedData contains information which can be saved to a profile
        //This save is custom per gamer
        public static void SavePlayerData(PlayerSavedData data)
        {
            //don't save unless gamer has a profile
            if (Game1.squeeDevice != null && Game1.squeeDevice.IsConnected)
            {
                //open saving device if it is null
                if (Game1.squeeContainer == null || Game1.squeeContainer.IsDisposed)
                {
                    IAsyncResult result =
                        Game1.squeeDevice.BeginOpenContainer(MyGameName, null, null);

                    // Blocks the calling thread until the storage device hands back the container.
                    result.AsyncWaitHandle.WaitOne();

                    Game1.squeeContainer = Game1.squeeDevice.EndOpenContainer(result);
                }

                //save and discard old save
                string gamerTag = data.GamerTag;

                string fileTag = gamerTag + "PlayerData.txt";

                StreamWriter stream = new StreamWriter(fileTag);
                stream.Flush();
                stream.Close();

                Game1.squeeContainer.Dispose();
            }
        }

        //When loading the profile, a new player should be createad with default values
        public static PlayerSavedData LoadPlayerData(string gamerName)
        {
            PlayerSavedData data = new PlayerSavedData();
            //only open file if gamer has a profile
            if (Game1.squeeDevice != null)
            {
                if (Game1.squeeDevice.IsConnected)
                {
                    //open saving device if it is null
                    if (Game1.squeeContainer == null || Game1.squeeContainer.IsDisposed)
                    {
                        IAsyncResult result =
                            Game1.squeeDevice.BeginOpenContainer(MyGameName, null, null);

                        result.AsyncWaitHandle.WaitOne();

                        Game1.squeeContainer = Game1.squeeDevice.EndOpenContainer(result);
                    }

                    string newFileName = gamerName + "PlayerData.txt";
                    // File.Exists and StreamReader here take a plain relative path, not the
                    // storage container. Only GamerTag is set from this branch.
                    if (File.Exists(newFileName))
                    {
                        StreamReader reader = new StreamReader(newFileName);
                        data.GamerTag = gamerName;

                        reader.Close();
                    }
                    else
                    {
                        data = CreateDefaultPlayerData(gamerName);
                    }

                    Game1.squeeContainer.Dispose();
                }
                else
                {
                    data = CreateDefaultPlayerData(gamerName);
                }
            }
            else
            {
                data = CreateDefaultPlayerData(gamerName);
            }

            return data;
        }

        //default values for PlayerData when it doesn't find any saved values for this gamer
        private static PlayerSavedData CreateDefaultPlayerData(string gamerTag)
        {
            PlayerSavedData newData = new PlayerSavedData();
            newData.GamerTag = gamerTag;

            return newData;
        }

        //load preset score. We are saving score as simple text file
        public static HighScoreEntry[] LoadHighScores()
        {
            HighScoreEntry[] highScores = new HighScoreEntry[10];//ten players high scores

            //only open file if gamer has a profile
            if (Game1.squeeDevice != null)
            {
                if (Game1.squeeDevice.IsConnected)
                {
                    //open saving device if it is null
                    if (Game1.squeeContainer == null || Game1.squeeContainer.IsDisposed)
                    {
                        IAsyncResult result =
                            Game1.squeeDevice.BeginOpenContainer(MyGameName, null, null);

                        result.AsyncWaitHandle.WaitOne();

                        Game1.squeeContainer = Game1.squeeDevice.EndOpenContainer(result);
                    }

                    string newFileName = "FennoVoHighScores.txt";

                    // The file must hold at least ten lines of name,score,wave,time. A short file
                    // makes ReadLine return null, and a bad number makes Convert throw.
                    if (Game1.squeeContainer.FileExists(newFileName))
                    {
                        Stream fileStream = Game1.squeeContainer.OpenFile(newFileName, FileMode.Open);
                        StreamReader streamRead = new StreamReader(fileStream); 


                        for (int i = 0; i < 10; i++)
                        {
                            string line = streamRead.ReadLine();

                            string[] data = line.Split(',');
                            //read from file and save to high scores
                            string newName = data[0];
                            int newScore = Convert.ToInt32(data[1]);
                            int newWave = Convert.ToInt32(data[2]);
                            int newTime = Convert.ToInt32(data[3]);

                            highScores[i] = new HighScoreEntry(newName, newScore, newWave, newTime);
                        }

                        streamRead.Close();
                        streamRead.Dispose();
                    }
                    else
                    {
                        highScores = CreateDefaultHighScores();
                        // SaveHighScores disposes the container, and line 688 then disposes it
                        // again.
                        SaveHighScores(highScores);
                    }

                    Game1.squeeContainer.Dispose();
                }
                else
                {
                    highScores = CreateDefaultHighScores();
                }
            }
            else
            {
                highScores = CreateDefaultHighScores();
            }

            return highScores;
        }

        //load preset score. We are saving score as simple text file
        public static HighScoreEntry[] LoadMultiHighScores()
        {
            HighScoreEntry[] highScores = new HighScoreEntry[10];//ten players high scores

            //only open file if gamer has a profile
            if (Game1.squeeDevice != null)
            {
                if (Game1.squeeDevice.IsConnected)
                {
                    //open saving device if it is null
                    if (Game1.squeeContainer == null || Game1.squeeContainer.IsDisposed)
                    {
                        IAsyncResult result =
                            Game1.squeeDevice.BeginOpenContainer(MyGameName, null, null);

                        result.AsyncWaitHandle.WaitOne();

                        Game1.squeeContainer = Game1.squeeDevice.EndOpenContainer(result);
                    }

                    string newFileName = "FennoVoMultiHighScores.txt";

                    if (Game1.squeeContainer.FileExists(newFileName))
                    {
                        Stream fileStream = Game1.squeeContainer.OpenFile(newFileName, FileMode.Open);
                        StreamReader streamRead = new StreamReader(fileStream); 


                        for (int i = 0; i < 10; i++)
                        {
                            string line = streamRead.ReadLine();

                            string[] data = line.Split(',');
                            //read from file and save to high scores
                            string newName = data[0];
                            int newScore = Convert.ToInt32(data[1]);
                            int newWave = Convert.ToInt32(data[2]);
                            int newTime = Convert.ToInt32(data[3]);

                            highScores[i] = new HighScoreEntry(newName, newScore, newWave, newTime);
                        }

                        streamRead.Close();
                        streamRead.Dispose();
                    }
                    else
                    {
                        highScores = CreateDefaultMultiHighScores();
                        SaveMultiHighScores(highScores);
                    }

                    Game1.squeeContainer.Dispose();
                }
                else
                {
                    highScores = CreateDefaultMultiHighScores();
                }
            }
            else
            {
                highScores = CreateDefaultMultiHighScores();
            }

            return highScores;
        }

        public static void SaveHighScores(HighScoreEntry[] highScores)
        {
            if (Game1.squeeDevice != null && Game1.squeeDevice.IsConnected)
            {
                //open saving device if it is null
                if (Game1.squeeContainer == null || Game1.squeeContainer.IsDisposed)
                {
                    IAsyncResult result =
                        Game1.squeeDevice.BeginOpenContainer(MyGameName, null, null);

                    result.AsyncWaitHandle.WaitOne();

                    Game1.squeeContainer = Game1.squeeDevice.EndOpenContainer(result);
                }

                string fileName = "FennoVoHighScores.txt";
                // FileMode.Create truncates, so the whole table is rewritten each save. Exactly
                // ten non-null entries are expected, and a comma in a name breaks later parsing.
                Stream fStream = Game1.squeeContainer.OpenFile(fileName, FileMode.Create);
                StreamWriter streamW = new StreamWriter(fStream); ;//open file

                for (int i = 0; i < 10; i++)
                {
                    //append name, score, wave, and minutes with a comma
                    streamW.WriteLine(highScores[i].Name + "," + highScores[i].Score.ToString() + "," +
                                highScores[i].Wave.ToString() + "," + highScores[i].Time.ToString());
                }

                //discard
                streamW.Close();
                streamW.Dispose();

                Game1.squeeContainer.Dispose();
            }
        }

        public static void SaveMultiHighScores(HighScoreEntry[] highScores)
        {
            if (Game1.squeeDevice != null && Game1.squeeDevice.IsConnected)
            {
                //open saving device if it is null
                if (Game1.squeeContainer == null || Game1.squeeContainer.IsDisposed)
                {
                    IAsyncResult result =
                        Game1.squeeDevice.BeginOpenContainer(MyGameName, null, null);

                    result.AsyncWaitHandle.WaitOne();

                    Game1.squeeContainer = Game1.squeeDevice.EndOpenContainer(result);
                }

                string fileName = "FennoVoMultiHighScores.txt";
                Stream fStream = Game1.squeeContainer.OpenFile(fileName, FileMode.Create);
                StreamWriter streamW = new StreamWriter(fStream); ;//open file

                for (int i = 0; i < 10; i++)
                {
                    //append name, score, wave, and minutes with a comma
                    streamW.WriteLine(highScores[i].Name + "," + highScores[i].Score.ToString() + "," +
                                highScores[i].Wave.ToString() + "," + highScores[i].Time.ToString());
                }

                //discard
                streamW.Close();
                streamW.Dispose();

                Game1.squeeContainer.Dispose();
            }
        }

        //load a default set of high scores
        private static HighScoreEntry[] CreateDefaultHighScores()
        {
            HighScoreEntry[] firstHighScores = new HighScoreEntry[10];

            firstHighScores[0] = new HighScoreEntry("Mike", 50000, 18, 240);
            firstHighScores[1] = new HighScoreEntry("Parker", 40000, 16, 220);
            firstHighScores[2] = new HighScoreEntry("Shay", 35000, 14, 200);
            firstHighScores[3] = new HighScoreEntry("Bill", 30000, 12, 150);
            firstHighScores[4] = new HighScoreEntry("Jane", 25000, 11, 120);
            firstHighScores[5] = new HighScoreEntry("Squee", 20000, 10, 105);
            firstHighScores[6] = new HighScoreEntry("Bunneh", 17000, 9, 90);
            firstHighScores[7] = new HighScoreEntry("Larry", 13000, 8, 70);
            firstHighScores[8] = new HighScoreEntry("Marshawn", 10000, 6, 60);
            firstHighScores[9] = new HighScoreEntry("Janice", 6000, 3, 40);

            return firstHighScores;
        }

        //load a default set of high scores for multiplayer
        private static HighScoreEntry[] CreateDefaultMultiHighScores()
        {
            HighScoreEntry[] firstHighScores = new HighScoreEntry[10];

            for (int i = 0; i < 10; i++)
            {
                switch (i)
                {
                    case 0:
                        // Wave falls from 10 for entry 0 to 1 for entry 9.
                        firstHighScores[0] = new HighScoreEntry("Bill/Jane/Sue/Frank", 40000, 10 - i, 200);
                        break;
                    case 1:
                        firstHighScores[1] = new HighScoreEntry("Bobbi/Jane/Dave/Jeff", 35000, 10 - i, 180);
                        break;
                    case 2:
                        firstHighScores[2] = new HighScoreEntry("Gordy/Phil/Sarah/Robo", 25000, 10 - i, 160);
                        break;
                    case 3:
                        firstHighScores[3] = new HighScoreEntry("Beef/Chick/Pork/Fish", 15000, 10 - i, 140);
                        break;
                    case 4:
                        firstHighScores[4] = new HighScoreEntry("Larry/Marty/Betty/Flabb", 10000, 10 - i, 120);
                        break;
                    case 5:
                        firstHighScores[5] = new HighScoreEntry("Sara/Pete/Andy/Sam", 7000, 10 - i, 100);
                        break;
                    case 6:
                        firstHighScores[6] = new HighScoreEntry("Gerry/Moniq/John/Smith", 5000, 10 - i, 80);
                        break;
                    case 7:
                        firstHighScores[7] = new HighScoreEntry("Harry/Adele/Betsy/Bob", 3200, 10 - i, 60);
                        break;
                    case 8:
                        firstHighScores[8] = new HighScoreEntry("Cory/Harv/Lori/Mike", 2000, 10 - i, 40);
                        break;
                    case 9:
                        firstHighScores[9] = new HighScoreEntry("Game/Play/You", 700, 10 - i, 20);
                        break;
                    default:
                        break;
                }
            }
            return firstHighScores;
        }
        
        //pastel color generator
        public static Color GetRandomPastelColor()
        {
            int colorNum = randGen.Next(0, 5);

            switch (colorNum)
            {
                case 0:
                    return new Color(220, 20, 60); //Crimson
                case 1:
                    return new Color(0, 255, 127);//SpringGreen
                case 2:
                    return new Color(255, 20, 147);//DeepPink
                case 3:
                    return new Color(255, 215, 0);//Gold;
                case 4:
                    return new Color(65, 105, 225);//RoyalBlue;
                default:
                    return Color.Aqua;
            }
        }

        //shorten gamer name
        public static string ChopName(string name, int letterCount)
        {
            string newName = name;

            char[] c = name.ToCharArray();
            // Names at or under the limit come back unchanged. A letterCount of zero or less
            // returns an empty string.
            if (c.Length <= letterCount)
            {
                return newName;
            }

            newName = "";
            for (int i = 0; i < letterCount; i++)
            {
                newName += c[i];
            }

            return newName;
        }
    }
}
