using Microsoft.Xna.Framework;

namespace AirAssault
{
    /// <summary>
    /// Animation and life state of a flying object; DYING and DEAD both make a turret drop its
    /// target.
    /// </summary>
    public enum FlyingObjectStates
    {
        IDLE,
        RUNNING,
        SQUEEING,           // just for kitty
        DYING,              // elvis dieing or ninja turning
        DEAD,
    }

    /// <summary>
    /// NORMAL -> medium speed at first quickly gets faster
    /// CARPETBOMBER -> slow and steady non changing speed
    /// DIVEBOMBER -> beeline for the turret then fake out and exit the screen
    /// HELIBOMBER -> normal speed and goes for the Turret and explodes
    /// </summary>
    public enum FlyingObjectType
    {
        /// <summary>
        /// Order and names are referenced elsewhere, so reordering changes any stored or compared
        /// values.
        /// </summary>
        NORMAL,
        CARPETBOMBER,
        DIVEBOMBER,
        HELIBOMBER,
        SQUEEPIG,
        NINJA,
        KITTY
    }
}
