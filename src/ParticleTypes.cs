namespace AirAssault
{
    /// <summary>
    /// Used to know what particle type to use for a given emitter
    /// </summary>
    public enum ParticleTypes
    {
        /// <summary>
        /// Testing only; not meant for emitters in normal play.
        /// </summary>
        DEBUG,  //This should only be used for initial testing
        TWINKLE,
        SMOKE,
        RAINBOWSMOKE,
        FIRE,
        FLOWER,
        STAR,
        WHITESMOKE
    }
}
