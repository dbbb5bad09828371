using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;
using Xunit.Sdk;

// One Game at a time per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AirAssault.Tests
{
    /// <summary>
    /// Each job of the game, played on the pad through the real Game1 and its loop.
    /// </summary>
    public class JobTests : IDisposable
    {
        readonly string storage = Path.Combine(Path.GetTempPath(), "airassault-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(storage))
            {
                Directory.Delete(storage, true);
            }
        }

        [Fact]
        public void StartShowsTheTitleWithItsSongAndBackQuits()
        {
            bool scriptEnded = PadGame.Play(storage, Start);

            Assert.False(scriptEnded);
        }

        IEnumerable<int> Start(PadGame game)
        {
            yield return 10;
            Assert.Equal(GameState.TITLESCREEN, Game1.gameState);
            Assert.Equal(1280, game.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(720, game.GraphicsDevice.PresentationParameters.BackBufferHeight);
            Assert.Same(Game1.titleSong, MediaPlayer.Queue.ActiveSong);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.True(MediaPlayer.IsRepeating);

            game.Press(Buttons.Back);
            yield return 60;
            throw new XunitException("Back on the title screen did not quit");
        }
    }
}
