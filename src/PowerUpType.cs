using System.Linq;

namespace AirAssault
{
    /// <summary>
    /// LASER -> a 4 foot wide (48 pixels) beam of light that goes across the screen from the cannon
    /// and kills anything in its path
    /// MINIBLASTER -> a machinegun that shoots fast at the object closest to the mouse and instantly
    /// destroys it.
    /// SHIELD -> makes the cannon invincible from all attacks
    /// </summary>
    public enum PowerUpType
    {
        LASER,
        MINIBLASTER,
        SHIELD
    }
}
