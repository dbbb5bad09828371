/*
 * Checks game rules by calling them directly, without the game loop. Covered are GameHelpers'
 * angle, pan, distance and name helpers, how the high-score table takes a new entry and saves it,
 * and coin stacking in CollectableObject. High-score tests point XDG_DATA_HOME at a temporary
 * folder and set Game1's static storage device, clearing both afterwards, since loading and saving
 * go through Game1.squeeDevice. Coin tests depend on static stack heights that must be initialized
 * and reset.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace AirAssault.Tests
{
    public class GameHelpersTests
    {
        [Fact]
        public void AngleToATargetTurnsClockwiseOnScreenFromTheRight()
        {
            Vector2 from = new Vector2(100, 100);

            // Y grows downward on screen, so the angle turns clockwise. A target straight to the
            // right returns 2π rather than 0.
            Assert.Equal(MathHelper.TwoPi, GameHelpers.GetAngle(from, new Vector2(150, 100)), 4);
            Assert.Equal(MathHelper.PiOver2, GameHelpers.GetAngle(from, new Vector2(100, 150)), 4);
            Assert.Equal(MathHelper.Pi, GameHelpers.GetAngle(from, new Vector2(50, 100)), 4);
            Assert.Equal(3 * MathHelper.PiOver2, GameHelpers.GetAngle(from, new Vector2(100, 50)), 4);
        }

        [Fact]
        public void AngleOfAStickVectorIgnoresWhetherItPointsUpOrDown()
        {
            // This stick-vector overload gives π/2 for both (0,1) and (0,-1), and also for the
            // zero vector.
            Assert.Equal(MathHelper.PiOver2, GameHelpers.GetAngle(new Vector2(0, 1)), 4);
            Assert.Equal(MathHelper.PiOver2, GameHelpers.GetAngle(new Vector2(0, -1)), 4);
            Assert.Equal(MathHelper.Pi, GameHelpers.GetAngle(new Vector2(-1, 0)), 4);
            Assert.Equal(MathHelper.PiOver2, GameHelpers.GetAngle(Vector2.Zero), 4);
        }

        [Fact]
        public void PanRunsFromTheLeftEdgeToTheRightEdgeAndIsClampedBeyond()
        {
            // The values follow x/640 - 1 within the screen: 320 gives -0.5 and 960 gives 0.5.
            // Anything left of 0 or right of 1280 is clamped to -1 or 1.
            float[] pans = new[] { -200f, 0f, 320f, 640f, 960f, 1280f, 2000f }
                .Select(x => GameHelpers.GetPanValue(new Vector2(x, 300))).ToArray();

            Assert.Equal(new[] { -1f, -1f, -0.5f, 0f, 0.5f, 1f, 1f }, pans);
        }

        [Fact]
        public void DistanceToASegmentIsTheDistanceToItsLineOrPastTheEndsToTheNearestEnd()
        {
            Vector2 start = new Vector2(0, 0), end = new Vector2(10, 0);

            // (5,5) projects inside the segment, giving 5. (14,-3) lies past the end, so the
            // distance is to (10,0), which is √(16+9) = 5.
            Assert.Equal(5f, GameHelpers.DistancePointToSegment(new Vector2(5, 5), start, end), 4);
            Assert.Equal(5f, GameHelpers.DistancePointToSegment(new Vector2(14, -3), start, end), 4);
        }

        [Fact]
        public void ChopNameKeepsTheFirstLettersOfLongNamesOnly()
        {
            // Names longer than the limit are cut to it, shorter names stay whole, and a limit of
            // 0 gives an empty string.
            Assert.Equal("Guest", GameHelpers.ChopName("Guest Player", 5));
            Assert.Equal("Bob", GameHelpers.ChopName("Bob", 5));
            Assert.Equal("", GameHelpers.ChopName("Bill", 0));
        }
    }

    public class HighScoreTableTests : IDisposable
    {
        readonly string storage = Path.Combine(Path.GetTempPath(), "airassault-" + Guid.NewGuid().ToString("N"));

        public HighScoreTableTests()
        {
            // Redirects the data folder so the device from the selector saves under storage. The
            // container is cleared so that a fresh one is opened.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", storage);
            Game1.squeeDevice = StorageDevice.EndShowSelector(StorageDevice.BeginShowSelector(null, null));
            Game1.squeeContainer = null;
        }

        public void Dispose()
        {
            // The statics are cleared so that other test classes do not inherit this device.
            Game1.squeeDevice = null;
            Game1.squeeContainer = null;
            if (Directory.Exists(storage))
            {
                Directory.Delete(storage, true);
            }
        }

        string File1
        {
            get { return Path.Combine(storage, "FennoVoData", "FennoVoHighScores.txt"); }
        }

        /// <summary>
        /// Enters a single-player score the way the end of a game does.
        /// </summary>
        static void Register(HighScoreEntry[] table, HighScoreEntry entry)
        {
            // The game is built with nulls only to run its private RegisterScore. The table and
            // the single-player flag are set through reflection.
            AirAssaultGame onslaught = new AirAssaultGame(null, null, null, null);
            PadGame.SetField(onslaught, "highScores", table);
            PadGame.SetField(onslaught, "singlePlayer", true);
            typeof(AirAssaultGame).GetMethod("RegisterScore", BindingFlags.Instance | BindingFlags.NonPublic)
                                  .Invoke(onslaught, new object[] { entry });
        }

        [Fact]
        public void AScoreGoesBelowEqualScoresShiftsTheRestDownAndIsSaved()
        {
            HighScoreEntry[] table = GameHelpers.LoadHighScores();

            // 35000 lands fourth, under Shay, and Bill's 30000 row shifts down. The last default
            // row falls off, and the file shows the new row in place.
            Register(table, new HighScoreEntry("Guest Player", 35000, 14, 180));

            Assert.Equal(new[] { "Mike", "Parker", "Shay", "Guest Player", "Bill", "Jane", "Squee", "Bunneh", "Larry", "Marshawn" },
                         table.Select(e => e.Name));
            Assert.Equal(new[] { "Guest Player,35000,14,180", "Bill,30000,12,150" }, File.ReadAllLines(File1).Skip(3).Take(2));
        }

        [Fact]
        public void AScoreThatBeatsNoEntryChangesAndSavesNothing()
        {
            HighScoreEntry[] table = GameHelpers.LoadHighScores();
            // The file is deleted after loading, so any save would recreate it. A score of 6000
            // beats no row and leaves both the table and the disk untouched.
            File.Delete(File1);

            Register(table, new HighScoreEntry("Guest Player", 6000, 3, 40));

            Assert.Equal("Janice", table[9].Name);
            Assert.False(File.Exists(File1));
        }

        [Fact]
        public void TheTableIsCreatedOnFirstLoadThenReadBackAsSaved()
        {
            // The first load writes all ten default rows. After one row is changed and saved, a
            // new load reads back the same name, score, wave and time for every row.
            Assert.False(File.Exists(File1));
            HighScoreEntry[] table = GameHelpers.LoadHighScores();
            Assert.Equal(10, File.ReadAllLines(File1).Length);

            table[0] = new HighScoreEntry("Guest Player", 90000, 25, 400);
            GameHelpers.SaveHighScores(table);
            HighScoreEntry[] loaded = GameHelpers.LoadHighScores();

            Assert.Equal(table.Select(e => (e.Name, e.Score, e.Wave, e.Time)), loaded.Select(e => (e.Name, e.Score, e.Wave, e.Time)));
        }

        [Fact]
        public void WithoutAStorageDeviceTheDefaultsAreShownAndNothingIsWritten()
        {
            // Without a device the defaults still load, but no folder is ever created.
            Game1.squeeDevice = null;

            HighScoreEntry[] table = GameHelpers.LoadHighScores();

            Assert.Equal("Mike", table[0].Name);
            Assert.False(Directory.Exists(storage));
        }
    }

    public class CoinStackTests
    {
        /// <summary>
        /// Drops a coin at x with a small downward speed and steps it 16 ms at a time until it
        /// stops, for up to 1000 steps, then returns the height where it rested.
        /// </summary>
        static float Settle(float x)
        {
            CollectableObject coin = new CollectableObject(new Vector2(x, 500));
            coin.Vel = new Vector2(0, 0.1f);
            for (int i = 0; i < 1000 && coin.Vel != Vector2.Zero; i++)
            {
                coin.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16)));
            }
            return coin.Pos.Y;
        }

        [Fact]
        public void CoinXRoundsToTheNearest32PixelBin()
        {
            // x is divided by 32 and rounded: 47 gives 1.47, so bin 1, and 50 gives 1.56, so bin
            // 2. 1280 gives bin 40.
            Assert.Equal(new[] { 0, 1, 2, 40 }, new[] { 0f, 47f, 50f, 1280f }.Select(CollectableObject.GetStackBinNumber));
        }

        [Fact]
        public void CoinsInOneBinStackSixPixelsApartUntilTheHeightsAreReset()
        {
            // Game1.randomNumber is given a value if it is still null before the stacks are
            // initialized.
            Game1.randomNumber = Game1.randomNumber ?? new Random();
            CollectableObject.Initialize();

            // The first coin at x 100 rests at 634 and the next lands 6 higher at 628. A coin at x
            // 200 is in another bin and rests at 634. Once the heights are reset, x 100 starts at
            // 634 again.
            Assert.Equal(new[] { 634f, 628f, 634f }, new[] { Settle(100), Settle(100), Settle(200) });
            CollectableObject.ResetCoinHeights();
            Assert.Equal(634f, Settle(100));
        }
    }
}
