/*
 * Holds one player's gamer tag, controller PlayerIndex and running score as plain get and set
 * properties, with no checks on the values.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace AirAssault
{
    class Player
    {
        string gamerTag;
        PlayerIndex gamerIndex;
        int score;

        public string GamerTag
        {
            get { return gamerTag; }
            set { gamerTag = value; }
        }

        public PlayerIndex GamerIndex
        {
            get { return gamerIndex; }
            set { gamerIndex = value; }
        }

        public int Score
        {
            get { return score; }
            set { score = value; }
        }
    }
}
