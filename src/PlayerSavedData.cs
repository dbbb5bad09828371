namespace AirAssault
{
    /// <summary>
    /// PlayerSavedData contains information which can be saved to a profile
    /// This save is custom per gamer
    /// </summary>
    public class PlayerSavedData
    {
        /// <summary>
        /// Used to build the per-gamer file name, "&lt;tag&gt;PlayerData.txt".
        /// </summary>
        private string gamerTag;

        public string GamerTag
        {
            get { return gamerTag; }
            set { gamerTag = value; }
        }
    }
}
