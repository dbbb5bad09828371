/*
 * Plays the whole game through scripted pad input. Each test hands an iterator to PadGame.Play,
 * which runs the real Game1 loop and resumes the script after as many frames as each yield
 * returns. Play's result tells whether the script reached its end. Scripts press buttons, wait,
 * then assert on Game1's static state, the media player and private fields read through
 * PadGame.Field. ToMenu and ToWaveOne bring a script to the menu or into a running first wave.
 * Each test gets its own temporary storage folder, which Dispose deletes along with resetting
 * trial mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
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
        /// <summary>
        /// The exact FloatingText message expected when the menu or the trial dialog asks to buy;
        /// Messages() is compared against it.
        /// </summary>
        const string SignInMessage = "Please sign in with Xbox Live account!";

        /// <summary>
        /// A fresh folder per test instance, named by a new Guid, so a saved high-score file never
        /// carries over from one test to another.
        /// </summary>
        readonly string storage = Path.Combine(Path.GetTempPath(), "airassault-" + Guid.NewGuid().ToString("N"));

        public JobTests()
        {
            // Every test starts in trial mode; Waves alone turns it off before playing.
            Guide.IsTrialMode = true;
        }

        public void Dispose()
        {
            // Guide.IsTrialMode is static, so it is set back here after Waves has cleared it;
            // otherwise later tests would run as the full game.
            Guide.IsTrialMode = true;
            if (Directory.Exists(storage))
            {
                // The recursive delete also removes the FennoVoData folder the game saved into.
                Directory.Delete(storage, true);
            }
        }

        string HighScoreFile
        {
            // The high-score file as the game writes it under the test's storage folder; the
            // GameOver and HighScores scripts read its lines directly.
            get { return Path.Combine(storage, "FennoVoData", "FennoVoHighScores.txt"); }
        }

        /// <summary>
        /// Each number yielded is the frame count to run before the script resumes. Ten frames let
        /// the title come up, A leaves it, and the assert makes every caller start from the same
        /// menu state.
        /// </summary>
        static IEnumerable<int> ToMenu(PadGame game)
        {
            yield return 10;
            game.Press(Buttons.A);
            yield return 10;
            Assert.Equal(GameState.MAINMENU, Game1.gameState);
        }

        /// <summary>
        /// From the title into Onslaught, past the WAVE 1 banner.
        /// </summary>
        static IEnumerable<int> ToWaveOne(PadGame game)
        {
            // A on the first menu entry, selection 0, starts Onslaught. Until then yields frames
            // until the WAVE 1 banner's waveBreaking flag clears, allowing up to 400 frames.
            foreach (int wait in ToMenu(game)) yield return wait;
            game.Press(Buttons.A);
            yield return 10;
            foreach (int wait in game.Until(() => !PadGame.Field<bool>(game.Onslaught, "waveBreaking"), 400, "wave 1")) yield return wait;
        }

        static MissleBase Base(PadGame game)
        {
            // The first entry of the game's missileBaseList, which is the lone player's base in
            // the single-player scripts.
            return game.Parts<MissleBase>("missileBaseList")[0];
        }

        /// <summary>
        /// Stops every enemy off the left edge, where a bomber neither drops its egg nor is culled.
        /// </summary>
        static void ParkEnemies(PadGame game)
        {
            // Each enemy keeps its height but sits at x -500. The zeroed velocity keeps it there
            // on every later frame, so no enemy gets in the way of shots or eggs.
            foreach (FlyingObject enemy in game.Parts<FlyingObject>("flyingObjectList"))
            {
                enemy.Vel = Vector2.Zero;
                enemy.Pos = new Vector2(-500, enemy.Pos.Y);
            }
        }

        /// <summary>
        /// Lets go of an egg right on top of the base.
        /// </summary>
        static void DropEggOnBase(PadGame game)
        {
            // Takes the first egg still held by a bomber; First throws if no bomber holds one.
            // After DropBomb releases it, the velocity is zeroed and the egg is set on the base's
            // HitPos, so the next update counts a hit instead of waiting for a fall.
            DroppedBomb egg = game.Parts<DroppedBomb>("bombList").First(b => b.BombHeld);
            egg.DropBomb();
            egg.Vel = Vector2.Zero;
            egg.Pos = Base(game).HitPos;
        }

        static List<string> Messages()
        {
            // Reads FloatingText's private static msgList through reflection, then each entry's
            // Message property, keeping their order so a test can compare the exact messages
            // shown.
            IList messages = (IList)typeof(FloatingText).GetField("msgList", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            return messages.Cast<object>().Select(m => (string)m.GetType().GetProperty("Message").GetValue(m)).ToList();
        }

        [Fact]
        public void StartShowsTheTitleWithItsSongAndBackQuits()
        {
            // Back on the title quits the game before the script ends, so false is the passing
            // result here.
            bool scriptEnded = PadGame.Play(storage, Start);

            Assert.False(scriptEnded);
        }

        IEnumerable<int> Start(PadGame game)
        {
            // Checks the 1280x720 back buffer and that the title song is queued, playing and
            // looping.
            yield return 10;
            Assert.Equal(GameState.TITLESCREEN, Game1.gameState);
            Assert.Equal(1280, game.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(720, game.GraphicsDevice.PresentationParameters.BackBufferHeight);
            Assert.Same(Game1.titleSong, MediaPlayer.Queue.ActiveSong);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.True(MediaPlayer.IsRepeating);

            // The game should exit within 60 frames. If the script resumes, the game is still
            // running and the throw fails the test.
            game.Press(Buttons.Back);
            yield return 60;
            throw new XunitException("Back on the title screen did not quit");
        }

        [Fact]
        public void TitleStartPicksTheStorageDeviceAndOpensTheMenu()
        {
            Assert.True(PadGame.Play(storage, TitleToMenu));
        }

        IEnumerable<int> TitleToMenu(PadGame game)
        {
            yield return 10;
            // No storage device exists until Start is pressed on the title; pressing it selects
            // one and opens the menu.
            Assert.Null(Game1.squeeDevice);

            game.Press(Buttons.Start);
            yield return 10;
            Assert.Equal(GameState.MAINMENU, Game1.gameState);
            Assert.True(Game1.squeeDevice.IsConnected);

            // B on the menu returns to the title, and A on the title opens the menu just as Start
            // does.
            game.Press(Buttons.B);
            yield return 10;
            Assert.Equal(GameState.TITLESCREEN, Game1.gameState);
            game.Press(Buttons.A);
            yield return 10;
            Assert.Equal(GameState.MAINMENU, Game1.gameState);
        }

        [Fact]
        public void MenuMovesOverThreeEntriesStopsAtTheEndsAndAsksForSignInToBuy()
        {
            Assert.True(PadGame.Play(storage, Menu));
        }

        IEnumerable<int> Menu(PadGame game)
        {
            foreach (int wait in ToMenu(game)) yield return wait;

            // Records the selection after each move. Three D-pad downs from 0 give 1, 2, 2,
            // stopping at the last of three entries. Three stick pushes up then give 1, 0, 0. The
            // stick is held 4 frames and released 4 frames so that each push counts once.
            List<int> seen = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                game.Press(Buttons.DPadDown);
                yield return 8;
                seen.Add(PadGame.Field<int>(game, "mainMenuSelection"));
            }
            for (int i = 0; i < 3; i++)
            {
                game.LeftStick(0, 1);
                yield return 4;
                game.LeftStick(0, 0);
                yield return 4;
                seen.Add(PadGame.Field<int>(game, "mainMenuSelection"));
            }
            Assert.Equal(new[] { 1, 2, 2, 1, 0, 0 }, seen);
            // The menu manager must hold targets for the entries.
            Assert.NotEmpty(PadGame.Field<IList>(PadGame.Field<object>(game, "menuManager"), "targetList"));

            // In trial mode without a sign-in, Y on the menu shows the sign-in message exactly
            // once.
            game.Press(Buttons.Y);
            yield return 10;
            Assert.Equal(new[] { SignInMessage }, Messages());

            game.Press(Buttons.B);
            yield return 10;
            Assert.Equal(GameState.TITLESCREEN, Game1.gameState);
        }

        [Fact]
        public void OnslaughtShowsTheWaveBannerFiresRocketsAndAShotCarrierGivesItsShooterATurret()
        {
            Assert.True(PadGame.Play(storage, Onslaught));
        }

        IEnumerable<int> Onslaught(PadGame game)
        {
            // Played on the second pad, so that whatever belongs to the player follows its index.
            game.Pad = PlayerIndex.Two;
            foreach (int wait in ToMenu(game)) yield return wait;
            game.Press(Buttons.A);
            yield return 10;
            AirAssaultGame onslaught = game.Onslaught;
            Assert.Equal(GameState.SINGLEGAME, Game1.gameState);
            Assert.Same(Game1.gameSong1, MediaPlayer.Queue.ActiveSong);
            // The base takes its GamerIndex from the pad that started the game.
            Assert.Equal(PlayerIndex.Two, Base(game).GamerIndex);
            Assert.True(PadGame.Field<bool>(onslaught, "waveBreaking"));
            Assert.Equal(1, PadGame.Field<int>(onslaught, "waveNumber"));

            // A pressed while the banner is showing fires nothing, so MissileCount stays 0.
            game.Press(Buttons.A);
            yield return 10;
            Assert.Equal(0, Base(game).MissileCount);

            foreach (int wait in game.Until(() => !PadGame.Field<bool>(onslaught, "waveBreaking"), 400, "wave 1")) yield return wait;
            List<FlyingObject> enemies = game.Parts<FlyingObject>("flyingObjectList");
            // Wave 1 brings 6 enemies, 5 eggs and a single power-up. Its Carrier is kept for the
            // shot that comes later.
            Assert.Equal(6, enemies.Count);
            Assert.Equal(5, game.Parts<DroppedBomb>("bombList").Count);
            FlyingObject carrier = game.Parts<PowerUp>("powerupList").Single().Carrier;

            // A and the right trigger each fire one missile, so the count goes 1 then 2.
            game.Press(Buttons.A);
            yield return 6;
            Assert.Equal(1, Base(game).MissileCount);
            game.Press(Buttons.RightTrigger);
            yield return 6;
            Assert.Equal(2, Base(game).MissileCount);
            // Waits for these rockets to leave before parking the enemies, so none of them can hit
            // the carrier by chance.
            foreach (int wait in game.Until(() => game.Parts<Rocket>("rocketList").Count == 0, 120, "the rockets to leave")) yield return wait;

            // Only the carrier stands in the way of a rocket fired straight up.
            ParkEnemies(game);
            // Puts the carrier 300 pixels straight above the fire position. The stick pushed up
            // for 4 frames aims the base upward before A fires.
            carrier.Pos = Base(game).MissleFirePos - new Vector2(0, 300);
            game.LeftStick(0, 1);
            yield return 4;
            game.Press(Buttons.A);
            foreach (int wait in game.Until(() => carrier.CurState == FlyingObjectStates.DEAD, 120, "the carrier to be shot")) yield return wait;
            // Shooting the carrier scores 100.
            Assert.Equal(100, Base(game).Score);

            // The turret comes from the power-up after it falls, within 180 frames, and belongs to
            // pad two like the base.
            foreach (int wait in game.Until(() => game.Parts<MiniTurret>("miniTurretList").Count == 1, 180, "the turret")) yield return wait;
            Assert.Equal(PlayerIndex.Two, game.Parts<MiniTurret>("miniTurretList")[0].GamerIndex);
        }

        [Fact]
        public void PowerUpsGiveALaserThatFiresWhileHeldAndAShieldOfUpToThreeHits()
        {
            Assert.True(PadGame.Play(storage, PowerUps));
        }

        IEnumerable<int> PowerUps(PadGame game)
        {
            foreach (int wait in ToMenu(game)) yield return wait;
            game.Press(Buttons.A);
            yield return 10;
            AirAssaultGame onslaught = game.Onslaught;
            // Power-ups that ride in and are shot down, one laser and four shields.
            onslaught.CreatePowerUp(PowerUpType.LASER);
            for (int i = 0; i < 4; i++)
            {
                onslaught.CreatePowerUp(PowerUpType.SHIELD);
            }
            // The list is copied so that the set checked below stays the same even if the game's
            // own list changes as items are handed out.
            List<PowerUp> powerUps = new List<PowerUp>(game.Parts<PowerUp>("powerupList"));
            foreach (PowerUp powerUp in powerUps)
            {
                // Setting each carrier to DYING drops its power-up without a shot being fired.
                powerUp.Carrier.CurState = FlyingObjectStates.DYING;
            }
            foreach (int wait in game.Until(() => powerUps.All(p => p.GivenItem), 180, "the power-ups to land")) yield return wait;
            MissleBase missileBase = Base(game);
            Assert.True(missileBase.LaserEnabled);
            Assert.True(missileBase.Shielded);
            // Four shields were given, but ShieldHitsLeft stops at 3.
            Assert.Equal(3, missileBase.ShieldHitsLeft);

            foreach (int wait in game.Until(() => !PadGame.Field<bool>(onslaught, "waveBreaking"), 400, "wave 1")) yield return wait;
            // Enemies are parked so the laser is tested on its own.
            ParkEnemies(game);
            // Held for 10 frames, the laser is active and has used some energy, so Energy falls
            // below 100. Released, it turns off within 5 frames.
            game.Hold(Buttons.LeftShoulder, true);
            yield return 10;
            Assert.True(missileBase.LaserBeam.Activated);
            Assert.True(missileBase.LaserBeam.Energy < 100);
            game.Hold(Buttons.LeftShoulder, false);
            yield return 5;
            Assert.False(missileBase.LaserBeam.Activated);

            // An egg on the shielded base costs one shield hit, 3 to 2, and the base itself is not
            // hit.
            DropEggOnBase(game);
            foreach (int wait in game.Until(() => missileBase.ShieldHitsLeft < 3, 60, "the egg")) yield return wait;
            Assert.Equal(2, missileBase.ShieldHitsLeft);
            Assert.False(missileBase.Hit);
        }

        [Fact]
        public void PauseFreezesTheGameOnlyThePausingPadResumesAndBLeavesForTheMenu()
        {
            Assert.True(PadGame.Play(storage, Pause));
        }

        IEnumerable<int> Pause(PadGame game)
        {
            foreach (int wait in ToWaveOne(game)) yield return wait;
            AirAssaultGame onslaught = game.Onslaught;
            // Start pauses the game, and currentTime is recorded to prove that time stands still.
            game.Press(Buttons.Start);
            yield return 10;
            Assert.True(PadGame.Field<bool>(onslaught, "gamePaused"));
            int pausedAt = PadGame.Field<int>(onslaught, "currentTime");

            // A from pad two neither resumes the game nor lets time advance. Only pad one, which
            // paused it, resumes it.
            game.Pad = PlayerIndex.Two;
            game.Press(Buttons.A);
            yield return 10;
            Assert.True(PadGame.Field<bool>(onslaught, "gamePaused"));
            Assert.Equal(pausedAt, PadGame.Field<int>(onslaught, "currentTime"));

            game.Pad = PlayerIndex.One;
            game.Press(Buttons.A);
            yield return 10;
            Assert.False(PadGame.Field<bool>(onslaught, "gamePaused"));

            // With two players, the first pad's pause holds past the second base's input, and
            // each score is right-aligned at its own player's place.
            onslaught.InitializeMulitPlayerGame(true, true, false, false, "One", "Two", "", "");
            yield return 10;
            game.Press(Buttons.Start);
            yield return 10;
            Assert.True(PadGame.Field<bool>(onslaught, "gamePaused"));
            // The screen is captured for one frame. Shows then looks for the colour inside a
            // rectangle. The score row sits one line above the title-safe top, with a 40-pixel box
            // at x 260 for player one and at x 760 for player two.
            game.CaptureScreen = true;
            yield return 1;
            int lineSpacing = Game1.showcard18pt.LineSpacing, scoreY = Game1.TitleSafeArea.Top - lineSpacing;
            Assert.True(game.Shows(Color.Black, new Rectangle(260, scoreY, 40, lineSpacing)), "player one's score");
            Assert.True(game.Shows(Color.Black, new Rectangle(760, scoreY, 40, lineSpacing)), "player two's score");
            // B while paused leaves for the menu and brings the title song back.
            game.Press(Buttons.B);
            yield return 10;
            Assert.Equal(GameState.MAINMENU, Game1.gameState);
            Assert.Same(Game1.titleSong, MediaPlayer.Queue.ActiveSong);
        }

        [Fact]
        public void GameOverSavesAWinningScoreXPlaysAgainAndANewStartShowsIt()
        {
            // Both runs share one storage folder, so the second run sees the file the first run
            // saved.
            Assert.True(PadGame.Play(storage, GameOver));
            Assert.True(PadGame.Play(storage, SavedScore));
        }

        IEnumerable<int> GameOver(PadGame game)
        {
            foreach (int wait in ToWaveOne(game)) yield return wait;
            AirAssaultGame onslaught = game.Onslaught;
            // A score of 7000 beats the lowest default entry. The unshielded base hit by the egg
            // ends the game.
            Base(game).Score = 7000;
            DropEggOnBase(game);
            foreach (int wait in game.Until(() => PadGame.Field<bool>(onslaught, "gameOver"), 60, "game over")) yield return wait;
            // Row 9 is the last of the ten saved rows, written as name, score, wave and a final
            // field.
            Assert.StartsWith("Guest Player,7000,1,", File.ReadAllLines(HighScoreFile)[9]);
            // Waits until the game-over box has slid to within 5 pixels of the title-safe top
            // before pressing X.
            foreach (int wait in game.Until(() => PadGame.Field<float>(onslaught, "gameOverYpos") > Game1.TitleSafeArea.Top - 5, 300, "the game-over box")) yield return wait;

            // X plays again: gameOver clears, the score is 0 and the wave is back to 1.
            game.Press(Buttons.X);
            yield return 10;
            Assert.False(PadGame.Field<bool>(onslaught, "gameOver"));
            Assert.Equal(0, Base(game).Score);
            Assert.Equal(1, PadGame.Field<int>(onslaught, "waveNumber"));

            foreach (int wait in game.Until(() => !PadGame.Field<bool>(onslaught, "waveBreaking"), 400, "wave 1")) yield return wait;
            DropEggOnBase(game);
            foreach (int wait in game.Until(() => PadGame.Field<bool>(onslaught, "gameOver"), 60, "game over")) yield return wait;
            // After a second game over, Back goes to the menu.
            game.Press(Buttons.Back);
            yield return 10;
            Assert.Equal(GameState.MAINMENU, Game1.gameState);
        }

        IEnumerable<int> SavedScore(PadGame game)
        {
            foreach (int wait in ToMenu(game)) yield return wait;
            // One D-pad down selects entry 1, the high scores.
            game.Press(Buttons.DPadDown);
            yield return 8;
            game.Press(Buttons.A);
            yield return 10;
            Assert.Equal(GameState.HIGHSCORES, Game1.gameState);
            HighScoreEntry last = PadGame.Field<HighScoreEntry[]>(game, "spHighScores")[9];
            Assert.Equal("Guest Player", last.Name);
            Assert.Equal(7000, last.Score);
        }

        [Fact]
        public void HighScoresShowTheDefaultTableSavedOnFirstUseAndBackLeaves()
        {
            Assert.True(PadGame.Play(storage, HighScores));
        }

        IEnumerable<int> HighScores(PadGame game)
        {
            foreach (int wait in ToMenu(game)) yield return wait;
            // No file exists before the high scores open; opening them writes the default ten-row
            // table.
            Assert.False(File.Exists(HighScoreFile));
            game.Press(Buttons.DPadDown);
            yield return 8;
            game.Press(Buttons.A);
            yield return 10;
            Assert.Equal(GameState.HIGHSCORES, Game1.gameState);
            HighScoreEntry[] table = PadGame.Field<HighScoreEntry[]>(game, "spHighScores");
            Assert.Equal(new[] { "Mike", "Parker", "Shay", "Bill", "Jane", "Squee", "Bunneh", "Larry", "Marshawn", "Janice" },
                         table.Select(e => e.Name));
            // The first row is saved as name,score,wave,time.
            Assert.Equal("Mike,50000,18,240", File.ReadAllLines(HighScoreFile)[0]);

            game.Press(Buttons.Back);
            yield return 10;
            Assert.Equal(GameState.MAINMENU, Game1.gameState);
        }

        [Fact]
        public void CreditsOpenFromTheLogoAndBLeaves()
        {
            Assert.True(PadGame.Play(storage, Credits));
        }

        IEnumerable<int> Credits(PadGame game)
        {
            foreach (int wait in ToMenu(game)) yield return wait;
            // Two downs reach entry 2, the credits.
            game.Press(Buttons.DPadDown);
            yield return 8;
            game.Press(Buttons.DPadDown);
            yield return 8;
            game.Press(Buttons.A);
            yield return 10;
            Assert.Equal(GameState.CREDITS, Game1.gameState);

            game.Press(Buttons.B);
            yield return 10;
            Assert.Equal(GameState.MAINMENU, Game1.gameState);
        }

        [Fact]
        public void TrialEndsAtWaveThirteenWithADialogThatAsksForSignInAndLeavesOnB()
        {
            Assert.True(PadGame.Play(storage, Trial));
        }

        IEnumerable<int> Trial(PadGame game)
        {
            foreach (int wait in ToMenu(game)) yield return wait;
            game.Press(Buttons.A);
            yield return 10;
            AirAssaultGame onslaught = game.Onslaught;
            // Stands for the twelve waves before it, played during this banner.
            PadGame.SetField(onslaught, "waveNumber", 13);
            // Wave 13 in trial mode raises the trial dialog, which pauses the game.
            foreach (int wait in game.Until(() => PadGame.Field<bool>(onslaught, "showTrialDialog"), 400, "the trial dialog")) yield return wait;
            Assert.True(PadGame.Field<bool>(onslaught, "gamePaused"));
            game.CaptureScreen = true;
            yield return 2;
            // A 600x40 box centred at the title-safe top must show the hot-pink title after two
            // captured frames.
            Rectangle title = new Rectangle(Game1.ScreenWidth / 2 - 300, Game1.TitleSafeArea.Top, 600, 40);
            Assert.True(game.Shows(Color.HotPink, title),
                "TRIAL COMPLETE is not to be seen on the dialog");

            // Start does not resume the game while the dialog is up.
            game.Press(Buttons.Start);
            yield return 10;
            Assert.True(PadGame.Field<bool>(onslaught, "gamePaused"));

            // Y shows the sign-in message. Its red line must appear in a box 64 pixels wide
            // centred on the base's x, covering the two lines above the title-safe bottom.
            game.Press(Buttons.Y);
            yield return 10;
            Assert.Equal(new[] { SignInMessage }, Messages());
            game.CaptureScreen = true;
            yield return 2;
            int lineSpacing = Game1.showcard18pt.LineSpacing;
            Rectangle foot = new Rectangle((int)Base(game).Pos.X - 32, Game1.TitleSafeArea.Bottom - 2 * lineSpacing, 64, 2 * lineSpacing);
            Assert.True(game.Shows(Color.Red, foot),
                "the sign-in line is not to be seen over the base");

            // B leaves the dialog for the menu.
            game.Press(Buttons.B);
            yield return 10;
            Assert.Equal(GameState.MAINMENU, Game1.gameState);
        }

        [Fact]
        public void WavesSpawnTheirEnemiesAndOnlyTheFullGameGetsTheSqueePigAndWaveThirteen()
        {
            // The full game: Dispose turns trial mode back on afterwards.
            Guide.IsTrialMode = false;

            Assert.True(PadGame.Play(storage, Waves));
        }

        IEnumerable<int> Waves(PadGame game)
        {
            foreach (int wait in ToWaveOne(game)) yield return wait;
            AirAssaultGame onslaught = game.Onslaught;
            List<FlyingObject> enemies = game.Parts<FlyingObject>("flyingObjectList");
            // Counts the enemies of one type in the live enemy list, so later counts reflect each
            // change to the wave.
            Func<FlyingObjectType, int> count = type => enemies.Count(e => e.Type == type);
            // Wave 1 of the full game brings 6 normal enemies plus one SQUEEPIG, and the power-up
            // is a MINIBLASTER.
            Assert.Equal(6, count(FlyingObjectType.NORMAL));
            Assert.Equal(1, count(FlyingObjectType.SQUEEPIG));
            Assert.Equal(PowerUpType.MINIBLASTER, game.Parts<PowerUp>("powerupList").Single().Type);

            // HalfPoint adds enemies, bringing the normal count from 6 to 11.
            onslaught.HalfPoint();
            Assert.Equal(11, count(FlyingObjectType.NORMAL));

            // StartWave is called directly at wave 13. Without trial mode there is no dialog and
            // no pause, and the wave adds normal enemies and divebombers, giving counts of 27 and
            // 10.
            PadGame.SetField(onslaught, "waveNumber", 13);
            onslaught.StartWave();
            Assert.False(PadGame.Field<bool>(onslaught, "showTrialDialog"));
            Assert.False(PadGame.Field<bool>(onslaught, "gamePaused"));
            Assert.Equal(27, count(FlyingObjectType.NORMAL));
            Assert.Equal(10, count(FlyingObjectType.DIVEBOMBER));
            // One more frame runs before the script ends.
            yield return 1;
        }
    }
}
