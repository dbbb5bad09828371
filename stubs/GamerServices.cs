// Stand-in for Microsoft.Xna.Framework.GamerServices, the Xbox LIVE sign-in, Guide and
// marketplace services that no package serves. Nobody is ever signed in, the Guide is never
// visible, the game stays in trial mode (unpaid) and the marketplace buys nothing. Only the
// members that the game calls are here.
using System;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// Registered by the game so that the services below are available; it has nothing to run.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    public static class Guide
    {
        /// <summary>
        /// No system overlay exists here, so it is never shown.
        /// </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// The game is unpaid. Nothing in the game sets this; only a test's own call may.
        /// </summary>
        public static bool IsTrialMode { get; set; } = true;

        /// <summary>
        /// There is no marketplace to open, so nothing is bought.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }

    public abstract class Gamer
    {
        static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        public static SignedInGamerCollection SignedInGamers
        {
            get { return signedInGamers; }
        }

        public string Gamertag { get; protected set; }
    }

    /// <summary>
    /// Never created: nobody can sign in here.
    /// </summary>
    public sealed class SignedInGamer : Gamer
    {
        private SignedInGamer()
        {
        }

        public GamerPrivileges Privileges { get; private set; }
    }

    public sealed class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; private set; }
    }

    /// <summary>
    /// Always empty: the int indexer throws and the PlayerIndex indexer gives null.
    /// </summary>
    public sealed class SignedInGamerCollection
    {
        public SignedInGamer this[int index]
        {
            get { throw new ArgumentOutOfRangeException("index", "No gamer is signed in."); }
        }

        public SignedInGamer this[PlayerIndex index]
        {
            get { return null; }
        }
    }
}
