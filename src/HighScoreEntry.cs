using Microsoft.Xna.Framework;

namespace AirAssault
{
    /// <summary>
    /// One row of a ten-entry high-score table. It is stored as a text line of name,score,wave,time
    /// in that order.
    /// </summary>
    public class HighScoreEntry
    {
        //we will append each item with a comma and then split the string to
        //format the high score object
        string name;
        int score;
        int wave;
        /// <summary>
        /// In seconds. The default tables use 20 to 240.
        /// </summary>
        int time; //all times are in seconds;

        public HighScoreEntry(string gamerName, int gamerScore, int gamerWave, int gamerTime)
        {
            name = gamerName;
            score = gamerScore;
            wave = gamerWave;
            time = gamerTime;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int Score
        {
            get { return score; }
            set { score = value; }
        }

        public int Wave
        {
            get { return wave; }
            set { wave = value; }
        }

        public int Time
        {
            get { return time; }
            set { time = value; }
        }
    }
}
