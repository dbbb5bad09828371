/*
 * Adds a purchase check to PlayerIndex: false when no gamer is signed in at that index, otherwise
 * that gamer's AllowPurchaseContent privilege.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace AirAssault
{
    public static class PlayerIndexExtensions
    {
        public static bool CanBuyGame(this PlayerIndex player)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[player];
            if (gamer == null)
            {
                return false;
            }

            return gamer.Privileges.AllowPurchaseContent;
        }
    }
}
