/*
 * Runs one play session of a missile-defence shooter: players aim bases at the bottom of the
 * screen and shoot rockets, lasers and turret blasts at enemies that fly in, many of them carrying
 * bombs. One of the Initialize methods must run first to build the entity lists and bases; after
 * that the host calls Update once per frame, then GameDraw and UIDraw. Update advances a
 * millisecond clock that stops while the game is paused, and every timer is measured against it:
 * the three-second break before a wave, the mid-wave reinforcements, the random chatter and the
 * play-time counter. Each frame it moves entities, turns hits into per-player scores and removes
 * spent objects. A wave ends when no enemies or bombs remain, and the game ends when every base
 * has been hit. Final scores go into a saved high-score table shown on a sliding game-over board,
 * and the resetToMenu event hands control back to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;

namespace AirAssault
{
	/// <summary>
	/// Holds all state for a session (entities, timers, pause and game-over flags) and is driven
	/// from outside by Update and the two draw methods.
	/// </summary>
	public class AirAssaultGame
	{		
		#region Member Variables
		/// <summary>
		/// Set when wave 13 starts in trial mode. While it is true, paused input goes to
		/// HandleTrialOverInput instead of HandleGameInput, and UIDraw shows the trial-complete
		/// dialog.
		/// </summary>
		bool showTrialDialog = false;
		
		/// <summary>
		/// Milliseconds of unpaused play, added to in Update and never reset by either Initialize
		/// method. Each timer below stores a snapshot of it and compares differences, so a new game
		/// only takes fresh snapshots.
		/// </summary>
		int currentTime = 0;
		int lastTime = 0;
		
		public delegate void ResetToMenuEventHandler(object sender, EventArgs e);
		/// <summary>
		/// Raised with null event args when a player picks Main Menu on the pause screen, the
		/// game-over board or the trial dialog.
		/// </summary>
		public event ResetToMenuEventHandler resetToMenu;
		
		//GAME ASSETS
		private Texture2D missleBaseTexture;
		/// <summary>
		/// Filled by LoadContent and passed to entity Draw calls in GameDraw; they stay null until
		/// LoadContent has run.
		/// </summary>
		private Texture2D missleArmTexture;
		private Texture2D bombTexture;
		private Texture2D destroyedMissleBaseTexture;
		private Texture2D skyTexture;
		private Texture2D foreTexture;
		private Texture2D laserTexture;
		private Texture2D miniTurretArmTex;
		private Texture2D miniTurretCannonTex;
		private Texture2D crateTexture;
		private Texture2D shadowBunny;

		//GAMING TYPES
		List<FlyingObject> flyingObjectList = new List<FlyingObject>();
		/// <summary>
		/// Collectables dropped two at a time where enemies die. They are updated and drawn here
		/// but never removed, and they do not delay the end of a wave.
		/// </summary>
		List<CollectableObject> rewardObjectList = new List<CollectableObject>();
		List<Rocket> rocketList = new List<Rocket>();
		/// <summary>
		/// Each bomb is either held by its carrier until released or already falling; it is removed
		/// from the list once it is flagged exploded.
		/// </summary>
		List<DroppedBomb> bombList = new List<DroppedBomb>();
		List<MissleBase> missileBaseList = new List<MissleBase>();
		/// <summary>
		/// These three start out null, unlike the lists above, so Update and GameDraw depend on one
		/// of the Initialize methods having replaced them.
		/// </summary>
		List<MiniTurret> miniTurretList;
		List<BlasterShot> blasterShotList;
		List<PowerUp> powerupList;
		/// <summary>
		/// Only this controller can resume with Start or A. It is set by whoever paused, by the
		/// Guide opening, or to the first base when the trial dialog appears.
		/// </summary>
		PlayerIndex pausingPlayer = PlayerIndex.One;
		
		/// <summary>
		/// Snapshot of currentTime taken when the current wave break began; the next wave starts
		/// once more than 3000 ms have passed.
		/// </summary>
		int waveInfoTimer = 0;
        int waveNumber = 0;
        /// <summary>
        /// Snapshot taken when a wave starts; HalfPoint fires 7000 ms later, once per wave, guarded
        /// by halfPointDone.
        /// </summary>
        int halfPointTimer = 0;
		bool halfPointDone = false;
		/// <summary>
		/// Chooses the high-score file, the score layout in UIDraw, the restart path and whether
		/// final scores are recorded per player or combined.
		/// </summary>
		bool singlePlayer = false;
		
		/// <summary>
		/// True during the pause before a wave, while the "WAVE n" banner is shown and firing is
		/// blocked.
		/// </summary>
		bool waveBreaking = false;
		bool gameOver = false;
		bool gamePaused = false;
		/// <summary>
		/// Loaded by the Initialize methods from either the single-player or the multiplayer store.
		/// RegisterScore edits it in place before saving it.
		/// </summary>
		HighScoreEntry[] highScores;
		
		/// <summary>
		/// Whole seconds of play. secondTimer marks the currentTime at which the last whole second
		/// was counted.
		/// </summary>
		int totalSecondsElapsed = 0;
		int secondTimer = 0;
		
		/// <summary>
		/// Milliseconds past the last counted second at the moment the game ended, so the time
		/// shown after game over stays fixed instead of growing.
		/// </summary>
		int remainderTime = 0;
		
		Game game;
		ContentManager content;
		GraphicsDevice graphicsDevice;
		SpriteBatch spriteBatch;
		
		/// <summary>
		/// Random chatter fires when more than convDelayAmount ms have passed since
		/// conversationTimer; the delay is re-rolled to 1000, 2000, 3000 or 4000 each time.
		/// </summary>
		int conversationTimer = 0;
		int convDelayAmount = 0;
		
		/// <summary>
		/// anim goes up by one roughly every 100 ms, even while paused, and picks the frame of the
		/// animated pig in the trial dialog.
		/// </summary>
		int anim = 0;
		int animTime = 0;
		
		/// <summary>
		/// Bounds of the high-score board. The single-player score is right-aligned to its right
		/// edge, and DrawHighScores rebuilds it each frame as the board slides.
		/// </summary>
		Rectangle drawAreaHS;
		#endregion
		
		/// <summary>
		/// Only stores the host's objects. LoadContent and an Initialize method must still run
		/// before the session can be drawn or updated.
		/// </summary>
		public AirAssaultGame(Game game, ContentManager content, GraphicsDevice graphicsDevice, SpriteBatch spriteBatch)
		{
			this.game = game;
			this.content = content;
			this.graphicsDevice = graphicsDevice;	
			this.spriteBatch = spriteBatch;
			
			// The game-over board eases toward the top of the title-safe area from wherever
			// gameOverYpos starts.
			gameOverTargPos = Game1.TitleSafeArea.Top;
		}
		
		/// <summary>
        /// Loads graphics content for game.
        /// </summary>
        public void LoadContent(ContentManager Content)
        {
            // Uses the ContentManager passed in rather than the one stored by the constructor.
            // Asset names must match the content project.
            missleBaseTexture = Content.Load<Texture2D>("GameTextures/MissileBase");
			missleArmTexture = Content.Load<Texture2D>("GameTextures/cannonTube");
			destroyedMissleBaseTexture = Content.Load<Texture2D>("GameTextures/MissileBaseDestroyed");
    		bombTexture = Content.Load<Texture2D>("GameTextures/bigboybomb");
			
			skyTexture = Content.Load<Texture2D>("GameTextures/Background04");
			foreTexture = Content.Load<Texture2D>("GameTextures/foreground01");
			
			laserTexture = Content.Load<Texture2D>("GameTextures/Laser1");
			
			miniTurretArmTex = Content.Load<Texture2D>("GameTextures/miniLaserPost");
			miniTurretCannonTex = Content.Load<Texture2D>("GameTextures/miniLaserCannon");
			
			crateTexture = Content.Load<Texture2D>("GameTextures/Crate");
			
			shadowBunny = Content.Load<Texture2D>("GameTextures/RabbitFace");
        }
		
		/// <summary>
		/// Resets everything for a one-player game owned by the given controller. It is also reused
		/// by the game-over restart and by the Back path to the menu.
		/// </summary>
		public void InitializeSinglePlayerGame(PlayerIndex index, String name)
		{
			showTrialDialog = false;
			// Leftover particles, floating text and base effects from a previous session are
			// cleared before the old bases are dropped.
			ParticleManager.ClearAllParticles();
			FloatingText.ClearAllMessages();
			
			for (int i = 0; i < missileBaseList.Count; i++)
			{
				missileBaseList[i].RemoveAllParticles();
			}
			missileBaseList.Clear();
			
			// Next(1, 5) returns 1 to 4, so the first chatter comes after 1000 to 4000 ms.
			convDelayAmount = Game1.randomNumber.Next(1, 5) * 1000;
			conversationTimer = 0;
			gameOver = false;
			halfPointDone = false;
			// Starting in a wave break shows "WAVE 1" for three seconds before StartWave spawns
			// anything.
			waveBreaking = true;
			singlePlayer = true;
			waveNumber = 1;
			flyingObjectList = new List<FlyingObject>();
			rewardObjectList = new List<CollectableObject>();
			bombList = new List<DroppedBomb>();
			rocketList = new List<Rocket>();
			miniTurretList = new List<MiniTurret>();
			blasterShotList = new List<BlasterShot>();
			powerupList = new List<PowerUp>();
			
			// Wave-break timing restarts from the current clock, because currentTime itself is
			// never zeroed.
			waveInfoTimer = currentTime;
			totalSecondsElapsed = 0;
			// The single base is centred horizontally, 64 pixels above the bottom of the
			// title-safe area.
			MissleBase missBase = new MissleBase(Game1.CenterScreenX, Game1.TitleSafeArea.Bottom - 64, index);
            missBase.GamerTag = name;
			CollectableObject.ResetCoinHeights();
			missileBaseList.Add(missBase);
			
			highScores = GameHelpers.LoadHighScores();
			
			// -900 puts the high-score board well above the screen; Update then slides it toward
			// gameOverTargPos after a game over.
			gameOverYpos = -900;
			// Set now so that UIDraw can right-align the single-player score before any game-over
			// drawing has happened.
			drawAreaHS = new Rectangle(Game1.TitleSafeArea.Center.X - 350, (int)gameOverYpos, 700, 500);
		}
		
		/// <summary>
		/// Sets up a shared game for the controllers whose flags are true, each base labelled with
		/// the matching tag.
		/// </summary>
		public void InitializeMulitPlayerGame(bool one, bool two, bool three, bool four,
			String g1tag, String g2tag, String g3tag, String g4tag)
		{
			// Unlike the single-player setup, this neither clears particles and floating text nor
			// resets the board position.
			missileBaseList.Clear();
			convDelayAmount = Game1.randomNumber.Next(1, 5) * 1000;
			conversationTimer = 0;
			gameOver = false;
			halfPointDone = false;
			waveBreaking = true;
			singlePlayer = false;
			waveNumber = 1;
			flyingObjectList = new List<FlyingObject>();
			rewardObjectList = new List<CollectableObject>();
			bombList = new List<DroppedBomb>();
			rocketList = new List<Rocket>();
			miniTurretList = new List<MiniTurret>();
			blasterShotList = new List<BlasterShot>();
			powerupList = new List<PowerUp>();
			
			waveInfoTimer = currentTime;
			totalSecondsElapsed = 0;
			
			// Multiplayer games read and write a separate high-score store from single-player
			// games.
			highScores = GameHelpers.LoadMultiHighScores();
			CollectableObject.ResetCoinHeights();
			
			if (one)
			{
				MissleBase base1 = new MissleBase(Game1.CenterScreenX, Game1.TitleSafeArea.Bottom - 64, PlayerIndex.One);
				base1.GamerTag = g1tag;
				missileBaseList.Add(base1);
			}
			if (two)
			{
				MissleBase base2 = new MissleBase(Game1.CenterScreenX, Game1.TitleSafeArea.Bottom - 64, PlayerIndex.Two);
				base2.GamerTag = g2tag;
				missileBaseList.Add(base2);
			}
			if (three)
			{
				MissleBase base3 = new MissleBase(Game1.CenterScreenX, Game1.TitleSafeArea.Bottom - 64, PlayerIndex.Three);
				base3.GamerTag = g3tag;
				missileBaseList.Add(base3);
			}
			if (four)
			{
				MissleBase base4 = new MissleBase(Game1.CenterScreenX, Game1.TitleSafeArea.Bottom - 64, PlayerIndex.Four);
				base4.GamerTag = g4tag;
				missileBaseList.Add(base4);
			}
			
			// Slots are chosen by each base's position in the list, cast to PlayerIndex, rather
			// than by its real controller. For example, players Two and Four alone get the 400 and
			// 800 slots. With a single base no case matches, so it keeps the centred position from
			// its constructor.
			for (int i = 0; i < missileBaseList.Count; i++)
			{
				switch(missileBaseList.Count)
				{
				case 2:
					missileBaseList[i].Pos = MissileBasePositionTwoPlayer((PlayerIndex)i);
					break;
				case 3:
					missileBaseList[i].Pos = MissileBasePositionThreePlayer((PlayerIndex)i);
					break;
				case 4:
					missileBaseList[i].Pos = MissileBasePositionFourPlayer((PlayerIndex)i);
					break;
				}
			}
		}
		
		/// <summary>
		/// Advances one frame. Rewards, power-ups, rockets, lasers, turrets and blaster shots run
		/// first, then exactly one of three phases (wave break, game over or active wave). While
		/// paused, only pause and trial-dialog input is handled.
		/// </summary>
		public void Update(GameTime gameTime)
		{
			// animTime is reset to 0 rather than reduced by 100, so with 16 ms frames anim
			// advances every 112 ms.
			animTime += gameTime.ElapsedGameTime.Milliseconds;
			if (animTime > 99)
			{
				animTime = 0;
				anim++;
			}
			
			if (gamePaused == false)
			{						
				// The session clock only moves while unpaused, so every timer built on it freezes
				// during a pause.
				currentTime += gameTime.ElapsedGameTime.Milliseconds;
				
				if (currentTime - lastTime > 99){
					lastTime = currentTime;
				
				}
				
				// Input is read before each base updates, so aim changes and shots from this frame
				// apply at once.
				for (int i = 0; i < missileBaseList.Count; i++)
				{
					HandleGameInput(missileBaseList[i]);
					missileBaseList[i].Update(gameTime);
				}
				
				//increment total game time
				if (currentTime - secondTimer > 1000)
				{
					secondTimer = currentTime;
					if (!gameOver)
						totalSecondsElapsed++;
				}
				
				for (int b = 0; b < rewardObjectList.Count; b++)
				{
					rewardObjectList[b].Update(gameTime);
				}

				// A power-up rides on its carrier until the carrier is shot. It is then dropped
				// and credited to whoever shot it (ShotBy), and rewarded once when it reports
				// IsActivated.
				for (int a = 0; a < powerupList.Count; a++)
				{
					powerupList[a].Update(gameTime);
					if (powerupList[a].Carrier.CurState == FlyingObjectStates.DYING ||
						powerupList[a].Carrier.CurState == FlyingObjectStates.DEAD)
						{
							powerupList[a].IsDropped = true;
							powerupList[a].ForPlayer = powerupList[a].Carrier.ShotBy;
						}
					
					// GivenItem makes the reward happen only once, even though IsActivated may
					// stay true on later frames.
					if (powerupList[a].IsActivated && !powerupList[a].GivenItem) 
					{
						powerupList[a].GivenItem = true;
						
						// Falls back to the first base, or to an unlisted new base, when no base
						// matches ForPlayer.
						MissleBase powerupBase = GetBaseByPlayerIndex(powerupList[a].ForPlayer);
						Game1.powerUpSound.Play(1.0f, 0.0f, 0.0f);
						
						switch(powerupList[a].Type)
						{
						case PowerUpType.LASER:
							powerupBase.EnableLaser();
							break;
						case PowerUpType.MINIBLASTER:
							// Keeps a turret spawned from a power-up within 50 pixels of each
							// screen edge. For example, a crate landing at X = 20 places its
							// turret at X = 50.
							if (powerupList[a].Pos.X < 50)
								powerupList[a].Pos = new Vector2(50, powerupList[a].Pos.Y);
							if (powerupList[a].Pos.X > Game1.ScreenWidth - 50)
								powerupList[a].Pos = new Vector2(Game1.ScreenWidth - 50, powerupList[a].Pos.Y);
							
							MiniTurret m = new MiniTurret(
								powerupList[a].Pos.X,
								powerupList[a].Pos.Y,
								powerupList[a].ForPlayer);
							
							miniTurretList.Add(m);
							break;
						// Each shield power-up adds one hit, capped at 3. A base with 3 hits left
						// stays at 3, and bomb or ninja hits take away one each.
						case PowerUpType.SHIELD:
							powerupBase.Shielded = true;
							powerupBase.ShieldHitsLeft += 1;
							if (powerupBase.ShieldHitsLeft > 3)
								powerupBase.ShieldHitsLeft = 3;
							break;
						}
					}
					
					// A power-up is removed once its effect has been shown, or while still carried
					// when the carrier is gone or more than 1000 pixels beyond either side.
					if (powerupList[a].ShownEffect || 
						(!powerupList[a].IsDropped && 
						(powerupList[a].Carrier == null ||
						powerupList[a].Carrier.Pos.X < -1000 ||
						powerupList[a].Pos.X > Game1.ScreenWidth + 1000)))
					{
						powerupList.RemoveAt(a);
						a--;
					}
				}
				
				//iterate through rockets
				for (int i = 0; i < rocketList.Count; i++)
				{
					// After moving, each rocket is tested against every bomb and every living
					// enemy, and is removed only after those tests have run.
					rocketList[i].Update(gameTime);
					
					//Check bomb hits
					for (int j = 0; j < bombList.Count; j++)
					{
						// Shooting a bomb scores 50 for the rocket's owner and flags the bomb
						// exploded; the bomb loop later removes it.
						if (rocketList[i].HasCollided(bombList[j].Pos, bombList[j].HitRadius))
						{
							AddScoreForPlayer(rocketList[i].GamerIndex, 50);
							bombList[j].IsExpoded = true;
							Game1.explosionSound.Play(Game1.StandardVolume, 0.0f,
								GameHelpers.GetPanValue(bombList[j].Pos));
							
							ParticleManager.AddRainbowExplosionEffect(bombList[j].Pos.X, bombList[j].Pos.Y);
							ParticleManager.AddMissileExplosion(bombList[j].Pos.X, bombList[j].Pos.Y, 50);
						}
					}
					
					//Check flyingObject hits
					for (int k = 0; k < flyingObjectList.Count; k++)
					{
						// Enemies already dying or dead are skipped, so one enemy cannot score
						// twice.
						if (flyingObjectList[k].CurState != FlyingObjectStates.DEAD &&
						    flyingObjectList[k].CurState != FlyingObjectStates.DYING &&
						    rocketList[i].HasCollided(flyingObjectList[k].Pos, flyingObjectList[k].Radius))
						{
							AddScoreForPlayer(rocketList[i].GamerIndex, 100);
							// A squee pig adds 4900 on top of the usual 100, worth 5000 in total.
							if (flyingObjectList[k].Type == FlyingObjectType.SQUEEPIG)
							{
								AddScoreForPlayer(rocketList[i].GamerIndex, 4900);
							}
							
							// ShotBy decides which player gets this enemy's power-up if it carries
							// one.
							flyingObjectList[k].ShotBy = rocketList[i].GamerIndex;
							ParticleManager.AddRainbowExplosionEffect(flyingObjectList[k].Pos.X, flyingObjectList[k].Pos.Y);
							ParticleManager.AddMissileExplosion(flyingObjectList[k].Pos.X, flyingObjectList[k].Pos.Y, 50);
							flyingObjectList[k].CurState = FlyingObjectStates.DYING;
							Game1.explosionSound.Play(Game1.StandardVolume - 0.2f, 0.0f,
							 	GameHelpers.GetPanValue(flyingObjectList[k].Pos));
							
							//kitties fight back with silly sounds!
							if (flyingObjectList[k].Type == FlyingObjectType.KITTY)
							{
								int hitIndex = Game1.randomNumber.Next(0, Game1.catHitSounds.Length);
								Game1.catHitSounds[hitIndex].Play(1.0f, 0.0f,
									GameHelpers.GetPanValue(flyingObjectList[k].Pos));
							}
							flyingObjectList[k].PlayMyDeathSound();
						}
					}
					
					// Rockets are removed by index with i-- so the next rocket, which slides into
					// slot i, is not skipped.
					if (rocketList[i].IsExpoded || rocketList[i].IsLost)
					{
						rocketList.RemoveAt(i);
						i--;
					}
				}
				
				//iterate through laser bases to see if they hit stuff
				for (int i = 0; i < missileBaseList.Count; i++)
				{
					// A laser only does damage while it is activated, which happens only while a
					// fire button is held (see HandleGameInput).
					if (missileBaseList[i].LaserBeam.Activated)
					{
						for (int j = 0; j < flyingObjectList.Count; j++)
						{
							if (flyingObjectList[j].CurState != FlyingObjectStates.DYING &&
							    flyingObjectList[j].CurState != FlyingObjectStates.DEAD)
							{
								// A cheap distance test against the arm length comes first. Only
								// targets within reach get the exact distance from the beam
								// segment (Pos to EndPos), which must be under the target's
								// radius.
								float dist = Vector2.Distance(missileBaseList[i].LaserBeam.Pos,
									flyingObjectList[j].Pos);
								
								if (dist < missileBaseList[i].LaserBeam.ArmLength)
								{
									float distLaser = GameHelpers.DistancePointToSegment(flyingObjectList[j].Pos,
										missileBaseList[i].LaserBeam.Pos,
										missileBaseList[i].LaserBeam.EndPos);
									if (distLaser < flyingObjectList[j].Radius)
									{
										AddScoreForPlayer(missileBaseList[i].GamerIndex, 100);
										if (flyingObjectList[j].Type == FlyingObjectType.SQUEEPIG)
										{
											AddScoreForPlayer(missileBaseList[i].GamerIndex, 4900);
										}
										
										flyingObjectList[j].ShotBy = missileBaseList[i].GamerIndex;
										flyingObjectList[j].CurState = FlyingObjectStates.DYING;
										Game1.explosionSound.Play(Game1.StandardVolume - 0.2f, 0.0f,
										 	GameHelpers.GetPanValue(flyingObjectList[j].Pos));
										flyingObjectList[j].PlayMyDeathSound();
										ParticleManager.AddRainbowExplosionEffect(flyingObjectList[j].Pos.X, flyingObjectList[j].Pos.Y);
									}
								}
							}
						}
						
						// Bombs hit by a laser score 50, the same as rocket and blaster hits on
						// bombs.
						for (int k = 0; k < bombList.Count; k++)
						{
							if (bombList[k].IsExpoded == false && 
								bombList[k].IsLost == false)
							{
								float dist = Vector2.Distance(missileBaseList[i].LaserBeam.Pos,
									bombList[k].Pos);
								
								if (dist < missileBaseList[i].LaserBeam.ArmLength)
								{
									float distLaser = GameHelpers.DistancePointToSegment(bombList[k].Pos,
										missileBaseList[i].LaserBeam.Pos,
										missileBaseList[i].LaserBeam.EndPos);
									if (distLaser < bombList[k].HitRadius)
									{
										AddScoreForPlayer(missileBaseList[i].GamerIndex, 50);
										bombList[k].IsExpoded = true;
										Game1.explosionSound.Play(Game1.StandardVolume, 0.0f,
											GameHelpers.GetPanValue(bombList[k].Pos));
									}
								}
							}
						}
					}
				}
				
				//iterate through mini-turrets to make them shoot stuff
				for (int i = 0; i < miniTurretList.Count; i++)
				{
					// Turrets freeze once the game is over: no movement, targeting or firing.
					if (!gameOver)
					{
						miniTurretList[i].Update(gameTime);
						
						//miniturret acquires target on its own if we do not have one
						if (miniTurretList[i].NeedTarget)
						{
							// AquireRandomTarget may return null when nothing is visible; the fire
							// check below then skips the turret until it has a target.
							miniTurretList[i].SetTarget(AquireRandomTarget());
						}
						
						//fire at target
						if ((miniTurretList[i].Target != null) &&
						    (miniTurretList[i].Target.CurState != FlyingObjectStates.DYING &&
						    miniTurretList[i].Target.CurState != FlyingObjectStates.DEAD) &&
						    miniTurretList[i].FireAShot)
						{
							// The turret raises FireAShot and clearing it here consumes that
							// request, so each request gives exactly one shot aimed along the
							// turret's Rot.
							blasterShotList.Add(new BlasterShot(miniTurretList[i].FirePos.X,
								miniTurretList[i].FirePos.Y,
								miniTurretList[i].GamerIndex, miniTurretList[i].Rot));
							miniTurretList[i].FireAShot = false;
						}
					}
				}
				
				//update individual blaster shots of mini turrets
				for (int i = 0; i < blasterShotList.Count; i++)
				{
					// Blaster shots follow the same rules as rockets: 50 for a bomb, 100 for an
					// enemy, 5000 for a squee pig, and removal after the hit tests.
					blasterShotList[i].Update(gameTime);
					
					//check for projectile hits on bombs
					for (int j = 0; j < bombList.Count; j++)
					{
						if (blasterShotList[i].HasCollided(bombList[j].Pos,
							bombList[j].HitRadius))
						{
							AddScoreForPlayer(blasterShotList[i].GamerIndex, 50);
							bombList[j].IsExpoded = true;
							Game1.explosionSound.Play(Game1.StandardVolume, 0.0f,
								GameHelpers.GetPanValue(bombList[j].Pos));
						}
					}
					
					//check for blast hits on flying objects
					for (int j = 0; j < flyingObjectList.Count; j++)
					{
						if (flyingObjectList[j].CurState != FlyingObjectStates.DEAD &&
						    flyingObjectList[j].CurState != FlyingObjectStates.DYING &&
						    blasterShotList[i].HasCollided(flyingObjectList[j].Pos,
							flyingObjectList[j].Radius))
						{
							AddScoreForPlayer(blasterShotList[i].GamerIndex, 100);
							if (flyingObjectList[j].Type == FlyingObjectType.SQUEEPIG)
							{
								AddScoreForPlayer(blasterShotList[i].GamerIndex, 4900);
							}
							
							flyingObjectList[j].ShotBy = blasterShotList[i].GamerIndex;
							flyingObjectList[j].CurState = FlyingObjectStates.DYING;
							Game1.explosionSound.Play(Game1.StandardVolume - 0.2f, 0.0f,
							 	GameHelpers.GetPanValue(flyingObjectList[j].Pos));
							flyingObjectList[j].PlayMyDeathSound();
							ParticleManager.AddRainbowExplosionEffect(flyingObjectList[j].Pos.X, flyingObjectList[j].Pos.Y);
						}
					}
					
					if (blasterShotList[i].IsExploded || blasterShotList[i].IsLost)
					{
						blasterShotList.RemoveAt(i);
						i--;
					}
				}
				
				// During the break only the blocks above run. Enemies and bombs are not updated,
				// which is harmless because a break begins only after initialization or when both
				// lists are already empty.
				if (waveBreaking && !gameOver)
				{
					//check to see if we can start the wave
					if (currentTime - waveInfoTimer > 3000)
					{
						// halfPointTimer starts from the moment the wave spawns, so reinforcements
						// arrive 7000 ms later.
						waveBreaking = false;
						StartWave();
						halfPointTimer = currentTime;
						halfPointDone = false;
					}
				}
				else
				{
					// After game over, enemies and bombs keep moving so the scene plays out, but
					// nothing damages bases or respawns.
					if (gameOver)
					{
						//Move GameOver box up
						if (gameOverTargPos - gameOverYpos > 4)
						{
							// Moves 5% of the remaining gap per frame and stops within 4 pixels.
							// With a target of 0, the first step takes the board from -900 to
							// -855.
							gameOverYpos += (gameOverTargPos - gameOverYpos) * 0.05f;
						}
						
						// Unlike the active-wave loop, enemies leaving the screen here are dropped
						// without a replacement.
						for (int i = 0; i < flyingObjectList.Count; i++)
						{
							flyingObjectList[i].Update(gameTime);
							
							//screen culling code
							if (flyingObjectList[i].Pos.X > Game1.ScreenWidth + 1000)
							{
								flyingObjectList.RemoveAt(i);
								i--;
							}
							else if (flyingObjectList[i].Pos.X < -1000)
							{
								flyingObjectList.RemoveAt(i);
								i--;
							}
							else if (flyingObjectList[i].CurState == FlyingObjectStates.DEAD)
							{
								// An enemy marked dead leaves two collectables where it was before
								// it is removed.
								CreateNewBacons(2, flyingObjectList[i].Pos);
								flyingObjectList.RemoveAt(i);
								i--;
							}
						}
						
						for (int i = 0; i < bombList.Count; i++)
						{
							bombList[i].Update(gameTime);
							
							//check for hit against missle base
							for (int j = 0; j < missileBaseList.Count; j++)
							{
								// A bomb reaching a base after game over only explodes; shields
								// and bases are left unchanged.
								if (bombList[i].HasCollided(missileBaseList[j].HitPos,
								    missileBaseList[j].HitRadius))
								{
									bombList[i].IsExpoded = true;
								}
							}
							
							for (int j = 0; j < miniTurretList.Count; j++)
							{
								if (bombList[i].HasCollided(miniTurretList[j].Pos, miniTurretList[j].HitRadius))
								{
									bombList[i].IsExpoded = true;
									ParticleManager.AddRainbowExplosionEffect(bombList[i].Pos.X, bombList[i].Pos.Y);
									Game1.explosionSound.Play(Game1.StandardVolume, 0.0f,
										GameHelpers.GetPanValue(bombList[i].Pos));
									// The turret is removed through the list and j-- keeps the
									// loop from skipping the next one.
									miniTurretList.Remove(miniTurretList[j]);
									j--;
								}
							}
							
							//Clean up bombs that have exploded!
							if (bombList[i].IsExpoded)
							{
								ParticleManager.AddRainbowExplosionEffect(bombList[i].Pos.X, bombList[i].Pos.Y);
								bombList.RemoveAt(i);
								i--;
							}
						}
					}
					else
					{
						//check for half-point
						if (!halfPointDone && (currentTime - halfPointTimer > 7000))
						{
							// One set of reinforcements per wave, chosen by wave number.
							HalfPoint();
							halfPointDone = true;
							halfPointTimer = currentTime;
						}
						
						//update flying objects
						for (int i = 0; i < flyingObjectList.Count; i++)
						{
							// Each enemy updates, may strike bases or drop a bomb, then is culled
							// or removed if dead, all in this same pass.
							flyingObjectList[i].Update(gameTime);
							
							//ninja check for sqeeing bearings
							if (flyingObjectList[i].Type == FlyingObjectType.NINJA &&
							    flyingObjectList[i].HasSqueed)
							{
								// A ninja that has squeed strikes every base that is not yet hit,
								// wherever it is. Marking it dead here means the culling step
								// below removes it later in this same pass and leaves two
								// collectables.
								flyingObjectList[i].CurState = FlyingObjectStates.DEAD;
								
								//go through missile bases for hits
								for (int j = 0; j < missileBaseList.Count; j++)
								{
									// A shielded base loses one shield hit and drops its shield at
									// zero; an unshielded base is destroyed and its laser turned
									// off.
									if (!missileBaseList[j].Hit)
									{
										if (missileBaseList[j].Shielded)
										{
											Game1.shieldDownSound.Play(1.0f, 0.0f, 0.0f);
											missileBaseList[j].ShieldHitsLeft -= 1;
											if (missileBaseList[j].ShieldHitsLeft <= 0)
											{
												missileBaseList[j].ShieldHitsLeft = 0;
												missileBaseList[j].Shielded = false;
											}
										}
										else
										{
											Game1.explosionSound.Play(1.0f, 0.0f,
												GameHelpers.GetPanValue(flyingObjectList[i].Pos));
											missileBaseList[j].DestroyBase();
											missileBaseList[j].LaserBeam.DeactivateLaser(missileBaseList[j].GamerIndex);
										}
									}
								}
							}
							
							// Carpet and helicopter bombers are not given a held bomb when
							// created. Each time they raise MakeBomb they get a new falling carpet
							// bomb 20 pixels below them.
							if (flyingObjectList[i].Type == FlyingObjectType.CARPETBOMBER ||
								flyingObjectList[i].Type == FlyingObjectType.HELIBOMBER)
							{
								if ((flyingObjectList[i].CurState != FlyingObjectStates.DYING) &&
									(flyingObjectList[i].CurState != FlyingObjectStates.DEAD) && 
									 flyingObjectList[i].MakeBomb)
								{
									DroppedBomb b = new DroppedBomb(
										flyingObjectList[i].Pos.X,
										flyingObjectList[i].Pos.Y + 20, 
										flyingObjectList[i]);
									b.IsCarpetBomb = true;
									bombList.Add(b);
									flyingObjectList[i].MakeBomb = false;
								}
							}
							
							//screen culling code
							if (flyingObjectList[i].Pos.X > Game1.ScreenWidth + 1000)
							{
								// An enemy that flies more than 1000 pixels off either side comes
								// back as a normal bomber with a new bomb on that side, keeping
								// its art index. The wave therefore cannot end until it is shot
								// down. Squee pigs just leave.
								if (flyingObjectList[i].Type != FlyingObjectType.SQUEEPIG)
									CreateRightSideNormalBomber(flyingObjectList[i].FlyingObjectIndex);
								flyingObjectList.RemoveAt(i);
								i--;
							}
							else if (flyingObjectList[i].Pos.X < -1000)
							{
								if (flyingObjectList[i].Type != FlyingObjectType.SQUEEPIG)
									CreateLeftSideNormalBomber(flyingObjectList[i].FlyingObjectIndex);
								flyingObjectList.RemoveAt(i);
								i--;
							}
							else if (flyingObjectList[i].CurState == FlyingObjectStates.DEAD)
							{
								CreateNewBacons(2, flyingObjectList[i].Pos);
								flyingObjectList.RemoveAt(i);
								i--;
							}
						}
						
						// Each bomb is updated, possibly released by its carrier, tested against
						// bases and turrets, and removed once exploded.
						for (int i = 0; i < bombList.Count; i++)
						{
							bombList[i].Update(gameTime);
							
							//check for caught bombs right before they are about t fall
							//only for those bombs that are "picked-up" by their owner!
							//if changed makes bombs glitch out to hitting ground or sky
							if (bombList[i].BombHeld && 
								!bombList[i].IsExpoded &&
								((currentTime - bombList[i].BombHolder.GeneralTimer) >
								bombList[i].DropTime))
							{
								// DropTime is measured from the carrier's GeneralTimer, which the
								// Create methods set to the spawn time. A normal carrier only lets
								// go while heading inward. One at X = 30 moving right keeps its
								// bomb and tries again 200 ms later. Other carrier types drop at
								// once.
								if (bombList[i].BombHolder.Type == FlyingObjectType.NORMAL)
								{
									if ((bombList[i].BombHolder.Pos.X > 50 && 
										bombList[i].BombHolder.Vel.X > 0) ||
										(bombList[i].BombHolder.Pos.X < Game1.ScreenWidth - 50 && 
										bombList[i].BombHolder.Vel.X < 0))
									{
										bombList[i].DropBomb();
									}
									else
									{
										bombList[i].DropTime += 200;
									}
								}
								else
								{
									bombList[i].DropBomb();
								}
							}
							
							//check for hit against missle base
							for (int j = 0; j < missileBaseList.Count; j++)
							{
								// Bases already hit are ignored, so a wrecked base cannot be hit
								// again or end up with a negative shield count.
								if (!missileBaseList[j].Hit 
									&& bombList[i].HasCollided(missileBaseList[j].HitPos,
								    missileBaseList[j].HitRadius))
								{
									if (missileBaseList[j].Shielded)
									{
										Game1.shieldDownSound.Play(1.0f, 0.0f, 0.0f);
										missileBaseList[j].ShieldHitsLeft -= 1;
										if (missileBaseList[j].ShieldHitsLeft <= 0)
										{
											missileBaseList[j].ShieldHitsLeft = 0;
											missileBaseList[j].Shielded = false;
										}
									}
									else
									{
										Game1.explosionSound.Play(1.0f, 0.0f,
											GameHelpers.GetPanValue(bombList[i].Pos));
										missileBaseList[j].DestroyBase();
										missileBaseList[j].LaserBeam.DeactivateLaser(missileBaseList[j].GamerIndex);
									}
								}
							}
							
							// A bomb that touches a turret destroys it with a column of fire. In
							// this branch the bomb is not flagged exploded, so it carries on.
							for (int j = 0; j < miniTurretList.Count; j++)
							{
								if (bombList[i].HasCollided(miniTurretList[j].Pos,
									miniTurretList[j].HitRadius))
								{
									Game1.explosionSound.Play(Game1.StandardVolume, 0.0f,
										GameHelpers.GetPanValue(bombList[i].Pos));
									ParticleManager.AddColumnFireExplosion(miniTurretList[j].Pos.X,
											miniTurretList[j].Pos.Y + 50, 80, 250);
									miniTurretList.Remove(miniTurretList[j]);
									j--;
								}
							}
							
							//Clean up bombs that have exploded!
							if (bombList[i].IsExpoded)
							{
								ParticleManager.AddRainbowExplosionEffect(bombList[i].Pos.X, bombList[i].Pos.Y);
								bombList.RemoveAt(i);
								i--;
							}
						}
						
						//Random Conversation...
						if (currentTime - conversationTimer > convDelayAmount)
						{
							// Only the first living enemy whose X is inside the title-safe area
							// speaks, and the next delay is rolled again.
							conversationTimer = currentTime;
							convDelayAmount = Game1.randomNumber.Next(1, 5) * 1000;
							
							for (int i = 0; i < flyingObjectList.Count; i++)
							{
								if ((flyingObjectList[i].CurState != FlyingObjectStates.DEAD &&
									flyingObjectList[i].CurState != FlyingObjectStates.DYING)
									&& flyingObjectList[i].Pos.X < Game1.TitleSafeArea.Right &&
									flyingObjectList[i].Pos.X > Game1.TitleSafeArea.Left)
								{
									Game1.gameDialogue.QueueGoodSpeech(flyingObjectList[i]);
									break;
								}
							}
						}
						
						//Check for game over
						bool gameIsOver = true;
						// The game ends when no base is left standing. This also holds with an
						// empty base list, since the flag starts true.
						for (int i = 0; i < missileBaseList.Count; i++)
						{
							if (!missileBaseList[i].Hit)
							{
								gameIsOver = false;
							}
						}
						if (gameIsOver)
						{
							gameOver = true;
							// Saves the part of a second not yet counted so that UIDraw can show a
							// fixed final time.
							remainderTime = currentTime - secondTimer;
							MediaPlayer.Stop();
							// In single player each base gets its own entry. In multiplayer one
							// entry is made from names cut to 5 characters and joined with "/",
							// with scores added up, so scores of 1200 and 800 make one 2000 entry.
							if (singlePlayer)
							{
                                for (int i = 0; i < missileBaseList.Count; i++)
								{
								    RegisterScore(new HighScoreEntry(missileBaseList[i].GamerTag, missileBaseList[i].Score, waveNumber, totalSecondsElapsed));
								}
							}
							else
							{
								string name = GameHelpers.ChopName(missileBaseList[0].GamerTag, 5);
								int totalScore = missileBaseList[0].Score;
                                for (int i = 1; i < missileBaseList.Count; i++)
								{
								    name = name + "/" + GameHelpers.ChopName(missileBaseList[i].GamerTag, 5);
								    totalScore += missileBaseList[i].Score;
								} 
								RegisterScore(new HighScoreEntry(name, totalScore, waveNumber, totalSecondsElapsed));
							}
						}
						
						// Power-up carriers live in the enemy list too, so they must be shot or
						// leave before a wave can end. Collectables do not count. Lasers are
						// turned off so the break starts clean.
						if(flyingObjectList.Count == 0 && bombList.Count == 0)
						{
							for (int i = 0; i < missileBaseList.Count; i++)
							{
								missileBaseList[i].LaserBeam.DeactivateLaser(missileBaseList[i].GamerIndex);
							}
							waveBreaking = true;
							waveInfoTimer = currentTime;	
							halfPointDone = false;
							waveNumber++;
						}
					}
				}
				
				
			}
			else //Game is paused
			{
				// While paused, each base still gets input so the pausing player can resume and
				// anyone can quit, unless the trial dialog is showing.
				for (int i = 0; i < missileBaseList.Count; i++)
				{
					if (!showTrialDialog)
					{
						HandleGameInput(missileBaseList[i]);
					}
				}
				
				// The trial dialog only listens to the first base's controller.
				if(showTrialDialog)
				{
					HandleTrialOverInput();
				}
			}
		}
		
		/// <summary>
        /// Draws game in game state.
        /// </summary>
        public void GameDraw(SpriteBatch spriteBatch, SpriteFont font)
        {
			//Draw Sky first
			spriteBatch.Draw(skyTexture,
				new Rectangle(0, 0, Game1.ScreenWidth, Game1.ScreenHeight), null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.91f);
			
            // Bases and their lasers are drawn first, then enemies, rewards, projectiles, turrets
            // and crates. The layer depth passed in each Draw call decides final stacking if the
            // batch sorts by depth.
            for (int i = 0; i < missileBaseList.Count; i++)
			{
				missileBaseList[i].Draw(spriteBatch, font, missleBaseTexture, missleArmTexture, destroyedMissleBaseTexture, shadowBunny);
				missileBaseList[i].LaserBeam.Draw(spriteBatch, laserTexture);
			}
			
			for (int i = 0; i < flyingObjectList.Count; i++)
			{
				flyingObjectList[i].Draw(spriteBatch, font);
			}
			
			for (int i = 0; i < rewardObjectList.Count; i++)
			{
				rewardObjectList[i].Draw(spriteBatch, font);
			}
			
			for (int i = 0; i < rocketList.Count; i++)
			{
				rocketList[i].Draw(spriteBatch, font, Game1.missle1texture);
			}
			
			for (int i = 0; i < bombList.Count; i++)
			{
				bombList[i].Draw(spriteBatch, font, bombTexture);
			}
			
			for (int i = 0; i < miniTurretList.Count; i++)
			{
				miniTurretList[i].Draw(spriteBatch, miniTurretArmTex, miniTurretCannonTex);
			}
			
			for (int i = 0; i < blasterShotList.Count; i++)
			{
				blasterShotList[i].Draw(spriteBatch, laserTexture);
			}
			
			for (int i = 0; i < powerupList.Count; i++)
			{
				powerupList[i].Draw(spriteBatch, crateTexture);
			}
			
			// The foreground strip covers 164 pixels starting at Y = 600, so it reaches down to Y
			// = 764.
			spriteBatch.Draw(foreTexture,
				new Rectangle(0, 600, Game1.ScreenWidth, 164), null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.2f);
        }
		
		public void UIDraw(SpriteBatch spriteBatch, SpriteFont font, SpriteFont bigFont)
		{
			for (int i = 0; i < missileBaseList.Count; i++)
			{
				//Handle drawing the score for each missile base
				
				Vector2 scorePos = new Vector2(Game1.TitleSafeArea.Center.X, Game1.TitleSafeArea.Top - Game1.showcard18pt.LineSpacing);
				
				// Single player keeps the default top-centre score position; multiplayer picks a
				// slot by the base's list position, as with the bases.
				if (!singlePlayer)
				{
					switch(missileBaseList.Count)
					{
					case 2:
						scorePos = ScorePositionTwoPlayer((PlayerIndex)i);
						break;
					case 3:
						scorePos = ScorePositionThreePlayer((PlayerIndex)i);
						break;
					case 4:
						scorePos = ScorePositionFourPlayer((PlayerIndex)i);
						break;
					}
				}
				
				// Text is drawn twice, a black copy 1 pixel down-right behind a white copy, to
				// give it a drop shadow.
				string playerScore = "Score: " + missileBaseList[i].Score.ToString();
				Vector2 measure = Game1.showcard18pt.MeasureString(playerScore);
				
				// The score is right-aligned against drawAreaHS. In multiplayer, it is right-aligned
				// at the per-player position.
				Vector2 pos = new Vector2((singlePlayer ? drawAreaHS.Right - 10 : scorePos.X) - measure.X, 
				    scorePos.Y);
					
				// The right edge of the score sits 10 pixels inside the board edge in single
				// player, or at the slot X in multiplayer.
				spriteBatch.DrawString(Game1.showcard18pt, playerScore,
				    new Vector2(pos.X + 1.0f, pos.Y + 1.0f), Color.Black, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.22f);
				    
				spriteBatch.DrawString(Game1.showcard18pt, playerScore, pos, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.21f);
				
				//Draw Laser Strength
				int width = 200;
				int height = Game1.showcard18pt.LineSpacing;
				
				// The bar scales with energy out of 100, so an energy of 100 fills the full
				// 200-pixel gauge.
				float laserPercent = missileBaseList[i].LaserBeam.Energy / 100;
				int gaugeWidth = (int)(width * (laserPercent));
				
				// The gauge is centred on the title-safe area at the score's height for every
				// base.
				int drawX = Game1.TitleSafeArea.Center.X - (width / 2);
				
				Rectangle laserRect = new Rectangle(drawX, 
										(int)pos.Y,
										width, height);
				
				
				// The laser gauge only appears for bases that have the laser enabled, and is
				// hidden once the game is over.
				if (missileBaseList[i].LaserEnabled && !gameOver)
				{
					spriteBatch.Draw(Game1.debugTexture, laserRect, null, Color.Black, 0.0f, Vector2.Zero, SpriteEffects.None, 0.40f);
					spriteBatch.Draw(Game1.debugTexture,
						new Rectangle(laserRect.Left, laserRect.Top, gaugeWidth, height),
						null, Color.Red, 0.0f, Vector2.Zero, SpriteEffects.None, 0.30f);
				
					spriteBatch.DrawString(Game1.showcard18pt, "LASER",
					    new Vector2(laserRect.Left + 6, laserRect.Top + 1), Color.Black, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.20f);
				    
					spriteBatch.DrawString(Game1.showcard18pt, "LASER",
					    new Vector2(laserRect.Left + 5, 
					        laserRect.Top), Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.10f);
				}
				
				//Draw Reticle
				if (!gameOver)
				{
					// The reticle follows each base's ReticlePos and is hidden after game over.
					spriteBatch.Draw(Game1.crossHairCursorTex,
						new Rectangle((int)missileBaseList[i].ReticlePos.X, (int)missileBaseList[i].ReticlePos.Y, 32, 32), null, Color.Red, 0.0f, new Vector2(32.0f, 32.0f), 
							SpriteEffects.None, 0.10f);
				}
			}
			
			//Draw "GameOver" text
			if (gameOver)
			{
				DrawHighScores(spriteBatch);
			}
			
			//Draw Current Wave Message
			if (waveBreaking)
			{
				string waveNum = "WAVE " + waveNumber.ToString();
				Vector2 waveMeasure = bigFont.MeasureString(waveNum);
				// Centred horizontally, with the text's bottom edge on the screen's vertical
				// centre.
				Vector2 wavePos = new Vector2(Game1.CenterScreenX - (waveMeasure.X / 2.0f),
					Game1.CenterScreenY - waveMeasure.Y);
				
				spriteBatch.DrawString(bigFont, waveNum, new Vector2(wavePos.X + 2.0f, wavePos.Y + 2.0f), Color.Black, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.20f);
				
				spriteBatch.DrawString(bigFont, waveNum, wavePos, Color.Yellow, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.10f);
			}
			
			// Adds the part of a second since the last whole count, so the clock ticks smoothly.
			// After game over the saved remainder is used instead. For example, 42 seconds plus
			// 500 ms shows "Time: 42.50'".
			float timePlayed = totalSecondsElapsed + (currentTime - secondTimer) / 1000.0f;
			if (gameOver)
			{
				timePlayed = totalSecondsElapsed + (remainderTime / 1000.0f);
			}
			string timePlayedString = string.Format("Time: {0:0.00}'", timePlayed);
			
			Vector2 timePos = new Vector2(drawAreaHS.Left + 10,
			    Game1.TitleSafeArea.Top - Game1.showcard18pt.LineSpacing);
				
			spriteBatch.DrawString(Game1.showcard18pt, timePlayedString,
			    new Vector2(timePos.X + 1.0f, timePos.Y + 1.0f), Color.Black, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.22f);
			    
			spriteBatch.DrawString(Game1.showcard18pt, timePlayedString, timePos, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.21f);
			
			//Draw pause screen
			if (gamePaused)
			{
				//draw background
				Rectangle pausedAreaRect = new Rectangle(Game1.ScreenWidth / 2 - 250, Game1.ScreenHeight / 2 - 100,
					500, 200);
				// A 500 by 200 panel centred on the screen, with PAUSED centred inside it.
				spriteBatch.Draw(Game1.debugTexture, pausedAreaRect, null, Game1.bgPinkTransparent, 0.0f, Vector2.Zero, SpriteEffects.None, 0.19f);
				
				//draw "paused" text
				Vector2 pauseMeasure = Game1.showcard36pt.MeasureString("PAUSED");
				Vector2 pausePos = new Vector2(
					pausedAreaRect.Center.X - (pauseMeasure.X / 2),
					pausedAreaRect.Center.Y - (pauseMeasure.Y / 2));
					
				spriteBatch.DrawString(Game1.showcard36pt, "PAUSED", 
					new Vector2(pausePos.X + 2.0f, pausePos.Y + 2.0f), Color.Black, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.18f);
				    
				spriteBatch.DrawString(Game1.showcard36pt, "PAUSED", pausePos, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.17f);
				
				//draw resume message
				DrawResumeMessage(
					new Vector2(pausedAreaRect.Left + 10,
					pausedAreaRect.Bottom - Game1.showcard18pt.LineSpacing - 5), spriteBatch);
					
				//draw back to menu message
				DrawBackMessage(
					new Vector2(pausedAreaRect.Right - 10,
					pausedAreaRect.Bottom - Game1.showcard18pt.LineSpacing - 5), spriteBatch, false, 0.17f);
			}
			
			//draw trial over dialog
			if (showTrialDialog)
			{
				//draw background
				Rectangle trialDialogRect = new Rectangle(Game1.ScreenWidth / 2 - 300, Game1.TitleSafeArea.Top,
					600, Game1.TitleSafeArea.Height - (Game1.showcard18pt.LineSpacing * 2));
				// A 600-pixel-wide panel from the top of the title-safe area, two text lines
				// shorter than it.
				spriteBatch.Draw(Game1.debugTexture, trialDialogRect, null, Color.Black, 0.0f, Vector2.Zero, SpriteEffects.None, 0.15f);
				
				//draw "trial complete" text
				Vector2 trialMeasure = Game1.showcard24pt.MeasureString("TRIAL COMPLETE");
				Vector2 trialPos = new Vector2(
					trialDialogRect.Center.X - (trialMeasure.X / 2),
					trialDialogRect.Top + 10);
				
				spriteBatch.DrawString(Game1.showcard24pt, "TRIAL COMPLETE", 
					trialPos, Color.HotPink, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.14f);
				
				//draw "unlocked extra bonus" text
				String unlockString = "UNLOCK SQUEE PIG BONUS";
				Vector2 bonusMeasure1 = Game1.showcard24pt.MeasureString(unlockString);
				Vector2 bonusPos1 = new Vector2(
					trialDialogRect.Center.X - (bonusMeasure1.X / 2),
					trialDialogRect.Center.Y - 48 - Game1.showcard24pt.LineSpacing);
					
				spriteBatch.DrawString(Game1.showcard24pt, unlockString, bonusPos1,
					Color.HotPink, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.08f);
				
				//draw "+5,000 points" text
				String pointsString = "+5000 POINTS";
				Vector2 bonusMeasure2 = Game1.showcard24pt.MeasureString(pointsString);
				Vector2 bonusPos2 = new Vector2(
					trialDialogRect.Center.X - (bonusMeasure2.X / 2),
					trialDialogRect.Center.Y + 48);
					
				spriteBatch.DrawString(Game1.showcard24pt, pointsString, bonusPos2,
					Color.YellowGreen, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.08f);
				
				//draw cute animated squee pig!
				Rectangle sqRect = new Rectangle(
					trialDialogRect.Center.X - 48,
					trialDialogRect.Center.Y - 48,
					96, 96);
				// Four 96-pixel frames side by side: anim % 4 picks source X 0, 96, 192 or 288.
				spriteBatch.Draw(
					Game1.flyingObjectTextures[9],
					sqRect,
					new Rectangle(anim % 4 * 96, 0, 96, 96),
					Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.10f);
				
				//draw options
				DrawBackMessage(new Vector2(
						trialDialogRect.Right - 10, trialDialogRect.Bottom - 32),
						spriteBatch, false, 0.10f);
						
				// The dialog offers Buy on the left and Main Menu on the right. Outside the
				// dialog, trial mode shows only a small Buy prompt in the lower-left corner.
				DrawBuyMessage(spriteBatch,
					new Vector2 (trialDialogRect.Left + 10, trialDialogRect.Bottom - 32));
			}
			else if (Guide.IsTrialMode)
			{
				//draw buy option to complete trial
				DrawBuyMessage(spriteBatch,
					new Vector2 (Game1.TitleSafeArea.Left, Game1.TitleSafeArea.Bottom - Game1.showcard18pt.LineSpacing / 2));
			}
		}

		
		/// <summary>
		/// Removes only the enemies, from the end backwards; bombs, rockets and power-ups are left
		/// as they are.
		/// </summary>
		public void ClearWorld()
		{
			for(int i = flyingObjectList.Count - 1; i >= 0; i--)
			{
				flyingObjectList.RemoveAt(i);
			}
		}
		
		//Creates a new random enemy flying object
		public void CreateNewPiggies(int amount)
		{
			// Each enemy spawns 200 to 1000 pixels beyond a random side, between the top of the
			// title-safe area and the vertical centre, with one of four art indexes.
			for (int i = 0; i < amount; i++)
			{
				
				int randX = 0;
				int randY = Game1.randomNumber.Next(Game1.TitleSafeArea.Top, Game1.CenterScreenY);
				int randArt = Game1.randomNumber.Next(0, 4);
				
				int leftOrRight = Game1.randomNumber.Next(0, 2);
				if (leftOrRight == 1)
				{
					randX = Game1.randomNumber.Next(-1000, -200);
				}
				else
				{
					randX = Game1.randomNumber.Next(Game1.ScreenWidth + 200, Game1.ScreenWidth + 1000);
				}
				FlyingObject f = new FlyingObject(randX, randY, randArt);
				// GeneralTimer is the reference point for the held bomb's DropTime check in
				// Update.
				f.GeneralTimer = currentTime;
				// The bomb starts 20 pixels below its carrier and is linked to it, so the carrier
				// decides when it drops.
				DroppedBomb b = new DroppedBomb(f.Pos.X, f.Pos.Y + 20, f);
				flyingObjectList.Add(f);
				bombList.Add(b);
			}
		}
		
		/// <summary>
		/// Kitties use art index 11 and carry a bomb like pigs, and a rocket hit on one also plays
		/// a random cat sound.
		/// </summary>
		public void CreateNewKitties(int amount)
		{
			for (int i = 0; i < amount; i++)
			{
				
				int randX = 0;
				int randY = Game1.randomNumber.Next(Game1.TitleSafeArea.Top, Game1.CenterScreenY);
				int randArt = Game1.randomNumber.Next(0, 7);
				
				int leftOrRight = Game1.randomNumber.Next(0, 2);
				if (leftOrRight == 1)
				{
					randX = Game1.randomNumber.Next(-1000, -200);
				}
				else
				{
					randX = Game1.randomNumber.Next(Game1.ScreenWidth + 200, Game1.ScreenWidth + 1000);
				}
				
				FlyingObject f = new FlyingObject(randX, randY, 11);
				f.Type = FlyingObjectType.KITTY;
				f.GeneralTimer = currentTime;
				DroppedBomb b = new DroppedBomb(f.Pos.X, f.Pos.Y + 20, f);
				flyingObjectList.Add(f);
				bombList.Add(b);
			}
		}
		
		/// <summary>
		/// The carrier is an ordinary enemy with no bomb. It is added to the enemy list, so shots
		/// reach it through the normal hit checks, and it counts toward the end of the wave.
		/// </summary>
		public void CreatePowerUp(PowerUpType pwrType)
		{
				PowerUp pwr = new PowerUp();
				int randX = 0;
			
				int randY = Game1.randomNumber.Next(Game1.TitleSafeArea.Top, Game1.CenterScreenY);
				int randArt = Game1.randomNumber.Next(0, 4);
				
				int leftOrRight = Game1.randomNumber.Next(0, 2);
				if (leftOrRight == 1)
				{
					randX = Game1.randomNumber.Next(-1000, -200);
				}
				else
				{
					randX = Game1.randomNumber.Next(Game1.ScreenWidth + 200, Game1.ScreenWidth + 1000);
				}
				FlyingObject f = new FlyingObject(randX, randY, randArt);
				f.GeneralTimer = currentTime;
				
				pwr.Carrier = f;
				pwr.Pos = f.Pos;
				pwr.Type = pwrType;
				
				flyingObjectList.Add(f);
				powerupList.Add(pwr);
		}
		
		public void CreateRandomPowerUp()
		{
			// Next(0, 3) returns 0, 1 or 2, giving each power-up type an equal one-in-three
			// chance.
			int pTypeInt = Game1.randomNumber.Next(0, 3);
			switch(pTypeInt)
			{
				case 0:
					CreatePowerUp(PowerUpType.LASER);
					break;
				case 1:
					CreatePowerUp(PowerUpType.MINIBLASTER);
					break;
				case 2:
					CreatePowerUp(PowerUpType.SHIELD);
					break;
				default:
					CreatePowerUp(PowerUpType.MINIBLASTER);
					break;
			}
		}
		
		// bomber enemy flyingobjects
		public void CreateLeftSideNormalBomber(int artIndex)
		{
			// Spawns 200 to 1000 pixels off the left edge with a new held bomb. Update also calls
			// it to bring back enemies that escaped on that side.
			int randX = Game1.randomNumber.Next(-1000, -200);
			int randY = Game1.randomNumber.Next(Game1.TitleSafeArea.Top, Game1.CenterScreenY);
			
			FlyingObject f = new FlyingObject(randX, randY, artIndex);
			f.GeneralTimer = currentTime;
			DroppedBomb b = new DroppedBomb(f.Pos.X, f.Pos.Y + 20, f);
			
			flyingObjectList.Add(f);
			bombList.Add(b);
		}
		
		/// <summary>
		/// Carpet bombers get no bomb at creation; Update makes their bombs whenever they raise
		/// MakeBomb.
		/// </summary>
		public void CreateLeftSideCarpetBomber(int artIndex)
		{
			int randX = Game1.randomNumber.Next(-1000, -200);
			int randY = Game1.randomNumber.Next(Game1.TitleSafeArea.Top, Game1.CenterScreenY);
			
			FlyingObject f = new FlyingObject(randX, randY, artIndex);
			f.GeneralTimer = currentTime;
			f.Type = FlyingObjectType.CARPETBOMBER;
			
			flyingObjectList.Add(f);
		}
		
		public void CreateRightSideNormalBomber(int artIndex)
		{
			int randX = Game1.randomNumber.Next(Game1.ScreenWidth + 200, Game1.ScreenWidth + 1000);
			int randY = Game1.randomNumber.Next(Game1.TitleSafeArea.Top, Game1.CenterScreenY);
			
			FlyingObject f = new FlyingObject(randX, randY, artIndex);
			f.GeneralTimer = currentTime;
			DroppedBomb b = new DroppedBomb(f.Pos.X, f.Pos.Y + 20, f);
			
			flyingObjectList.Add(f);
			bombList.Add(b);
		}
		
		public void CreateRightSideCarpetBomber(int artIndex)
		{
			int randX = Game1.randomNumber.Next(Game1.ScreenWidth + 200, Game1.ScreenWidth + 1000);
			int randY = Game1.randomNumber.Next(Game1.TitleSafeArea.Top, Game1.CenterScreenY);
			
			FlyingObject f = new FlyingObject(randX, randY, artIndex);
			f.GeneralTimer = currentTime;
			f.Type = FlyingObjectType.CARPETBOMBER;
			
			flyingObjectList.Add(f);
		}
		
		/// <summary>
		/// Starts 100 pixels above the screen at a random X at least 100 pixels inside the
		/// title-safe edges.
		/// </summary>
		public void CreateHelicopterBomber(int artIndex)
		{
			float randX = Game1.randomNumber.Next(Game1.TitleSafeArea.Left + 100, 
				Game1.TitleSafeArea.Right - 100);
			float randY = -100;
			
			FlyingObject f = new FlyingObject(randX, randY, artIndex);
			
			f.GeneralTimer = currentTime;
			f.Type = FlyingObjectType.HELIBOMBER;
			
			flyingObjectList.Add(f);
		}
		
		/// <summary>
		/// The bomb starts at the same point as its carrier and is flagged as a dive bomb.
		/// </summary>
		public void CreateDiveBomber(int artIndex)
		{
			float randX = Game1.randomNumber.Next(Game1.TitleSafeArea.Left + 100, 
				Game1.TitleSafeArea.Right - 100);
			float randY = -100;
			
			FlyingObject f = new FlyingObject(randX, randY, artIndex);
			f.GeneralTimer = currentTime;
			f.Type = FlyingObjectType.DIVEBOMBER;
			
			DroppedBomb b = new DroppedBomb(randX, randY, f);
			b.IsDiveBomb = true;
			
			flyingObjectList.Add(f);
			bombList.Add(b);
		}
		
		/// <summary>
		/// Not spawned in trial mode. When spawned, it appears 150 pixels past a random side, 250
		/// pixels below the title-safe top, with art index 9.
		/// </summary>
		public void CreateSqueePigBonus()
		{
			if (!Guide.IsTrialMode)
			{
				float randX = -150;
				int randSide = Game1.randomNumber.Next(0, 2);
				if (randSide == 1)
				{
					randX = Game1.ScreenWidth + 150;
				}
				float randY = Game1.TitleSafeArea.Top + 250;
				
				FlyingObject f = new FlyingObject(randX, randY, 9);
				f.GeneralTimer = currentTime;
				f.Type = FlyingObjectType.SQUEEPIG;
				flyingObjectList.Add(f);
			}
		}
		
		/// <summary>
		/// Ninjas appear at the top centre of the title-safe area and strike all bases at once when
		/// they squee (see Update).
		/// </summary>
		public void CreateNinja()
		{
			float randX = Game1.TitleSafeArea.Center.X;
			float randY = Game1.TitleSafeArea.Top;
			
			FlyingObject f = new FlyingObject(randX, randY, 10);
			f.GeneralTimer = currentTime;
			f.Type = FlyingObjectType.NINJA;
			
			flyingObjectList.Add(f);
		}
		
		public void CreateNewBacons(int amount, Vector2 position)
		{
			for (int i = 0; i < amount; i++)
			{
				rewardObjectList.Add(new CollectableObject(position));
			}
		}
		
		/// <summary>
		/// Handles one base's controller for one frame. Pausing and resuming, aiming, firing, trial
		/// purchase, restart and quit each depend on the pause and game-over flags.
		/// </summary>
		public void HandleGameInput(MissleBase missileBase)
		{
			// While the system Guide is open, the game pauses (unless it is over) and all other
			// input is ignored.
			if (Guide.IsVisible)
			{
				if (!gameOver)
				{
					gamePaused = true;
					pausingPlayer = missileBase.GamerIndex;
				}
				return;
			}
			
			//pause game
			if (!gamePaused && !gameOver && Game1.IsButtonHit(missileBase.GamerIndex, Buttons.Start))
			{
				gamePaused = true;
				pausingPlayer = missileBase.GamerIndex;
				// Returning here stops the resume check at the end of this method from seeing the
				// same Start press and unpausing at once.
				return;
			}
			
			//Aim reticle
			if (!gamePaused && !gameOver)
			{
				Vector2 v = Game1.LeftThumbVal(missileBase.GamerIndex);
				// The d-pad only moves the reticle while the left stick is centred within 0.01 on
				// both axes; otherwise the stick sets the arm rotation.
				if (Math.Abs(v.X) < 0.01f && Math.Abs(v.Y) < 0.01f)
				{
					if (Game1.IsButtonDown(missileBase.GamerIndex, Buttons.DPadLeft))
					{
						missileBase.MoveReticleLeft();
					}
					if (Game1.IsButtonDown(missileBase.GamerIndex, Buttons.DPadRight))
					{
						missileBase.MoveReticleRight();
					}
				}
				else
				{
					missileBase.SetArmRotation(v);
				}
			}
			
			//Fire Missile
			if (!gameOver && !waveBreaking && !gamePaused && !missileBase.Hit)
			{
				if (Game1.IsButtonHit(missileBase.GamerIndex, Buttons.RightTrigger) || 
					Game1.IsButtonHit(missileBase.GamerIndex, Buttons.A))
				{
					//get angle with missle arm segment point to explosion point
					float missAngle = GameHelpers.GetAngle(missileBase.MissleFirePos, missileBase.ReticlePos);
					
					// A cat missile replaces a normal shot when the count reaches NextCatMissile.
					// The next one is set 5 to 20 shots later, since Next(5, 21) excludes 21. For
					// example, a count of 12 schedules the next at 17 to 32.
					if (missileBase.MissileCount == missileBase.NextCatMissile)
					{
						Game1.catHitSounds[1].Play(1.0f, 0.0f, 0.0f);
						rocketList.Add(new Rocket(missileBase.MissleFirePos.X, missileBase.MissleFirePos.Y,
						missAngle, missileBase.GamerIndex, true));
						missileBase.NextCatMissile = missileBase.MissileCount + Game1.randomNumber.Next(5, 21);
					}
					else
					{
						Game1.missleFireSound.Play(Game1.StandardVolume, 0.0f,
							GameHelpers.GetPanValue(missileBase.Pos));
						rocketList.Add(new Rocket(missileBase.MissleFirePos.X, missileBase.MissleFirePos.Y,
						missAngle, missileBase.GamerIndex, false));
					}
					
					missileBase.MissileCount += 1;
					
					RumbleManager.AddRumble(100, missileBase.GamerIndex, 1.0f, 0.0f);
				}
			}
			
			//Fire Laser
			if (!gameOver && !waveBreaking && !gamePaused && !missileBase.Hit)
			{
				if (Game1.IsButtonHit(missileBase.GamerIndex, Buttons.LeftShoulder) ||
					Game1.IsButtonHit(missileBase.GamerIndex, Buttons.B) ||
				    Game1.IsButtonHit(missileBase.GamerIndex, Buttons.LeftTrigger))
				{
					// A press turns the laser on only if the base has it. Releasing all three
					// laser buttons turns it off again, so the beam only lasts while a button is
					// held.
					if (missileBase.LaserEnabled)
					{
						missileBase.LaserBeam.ActivateLaser(missileBase.GamerIndex);
					}
				}
				
				if (!Game1.IsButtonDown(missileBase.GamerIndex, Buttons.LeftShoulder) &&
					!Game1.IsButtonDown(missileBase.GamerIndex, Buttons.B) &&
				    !Game1.IsButtonDown(missileBase.GamerIndex, Buttons.LeftTrigger))
				{
					missileBase.LaserBeam.DeactivateLaser(missileBase.GamerIndex);
				}
			}

			//Integrate marketplace(only during trial mode)
			if (Guide.IsTrialMode && Game1.IsButtonHit(missileBase.GamerIndex, Buttons.Y))
			{
				// Y opens the Marketplace for a controller that can buy. Otherwise a red sign-in
				// notice is shown for 3000 ms near the bottom of the screen.
				if (missileBase.GamerIndex.CanBuyGame())
				{
					if (!Guide.IsVisible)
					{
						Guide.ShowMarketplace(missileBase.GamerIndex);
					}
				}
				else
				{
					if (!Guide.IsVisible)
					{
						String message = "Please sign in with Xbox Live account!";
						Vector2 measure = Game1.showcard18pt.MeasureString(message);
						FloatingText.QueueMessage((int)(Game1.TitleSafeArea.Center.X - (measure.X / 2.0f)),
							Game1.TitleSafeArea.Bottom - (Game1.showcard18pt.LineSpacing / 2), 3000, message, Color.Red, false, true, false, true);
					}
				}
			}
			
			//restart if game over
			if (gameOver)
			{
				if (Game1.IsButtonHit(missileBase.GamerIndex, Buttons.X))
				{
					//restart
					if (singlePlayer)
					{
						// A single-player restart reuses the same controller and tag, and turns
						// the game music back on repeating at volume 0.4.
						InitializeSinglePlayerGame(missileBase.GamerIndex, missileBase.GamerTag);
                        
						MediaPlayer.IsRepeating = true;
						MediaPlayer.Play(Game1.gameSong1);
						MediaPlayer.Volume = 0.4f;
					}
					else
					{
						// The set of joined players is rebuilt from the current bases so that a
						// restart keeps the same players and tags.
						bool one = false, two = false, three = false, four = false;
						String g1 = "", g2 = "", g3 = "", g4 = "";
						for (int i = 0; i < missileBaseList.Count; i++)
						{
							switch(missileBaseList[i].GamerIndex)
							{
							case PlayerIndex.One:
								one = true;
								g1 = missileBaseList[i].GamerTag;
								break;
							case PlayerIndex.Two:
								two = true;
								g2 = missileBaseList[i].GamerTag;
								break;
							case PlayerIndex.Three:
								three = true;
								g3 = missileBaseList[i].GamerTag;
								break;
							case PlayerIndex.Four:
								four = true;
								g4 = missileBaseList[i].GamerTag;
								break;
							}
						}
						InitializeMulitPlayerGame(one, two, three, four, g1, g2, g3, g4);
					}
				}
				
				if (Game1.IsButtonHit(missileBase.GamerIndex, Buttons.Back) ||
					Game1.IsButtonHit(missileBase.GamerIndex, Buttons.B))
				{
					// The session is reset before handing back to the menu, so leftover entities
					// do not persist.
					InitializeSinglePlayerGame(missileBase.GamerIndex, missileBase.GamerTag);
					resetToMenu(this, null);
				}
			}
			
			if (!gameOver && gamePaused)
			{
				// Only the controller that paused can resume, while any player can quit to the
				// menu with Back or B.
				if (missileBase.GamerIndex == pausingPlayer &&
					(Game1.IsButtonHit(pausingPlayer, Buttons.Start) ||
					Game1.IsButtonHit(pausingPlayer, Buttons.A)))
				{
					gamePaused = false;
				}
				
				if (Game1.IsButtonHit(missileBase.GamerIndex, Buttons.Back) ||
					Game1.IsButtonHit(missileBase.GamerIndex, Buttons.B))
				{
					resetToMenu(this, null);
				}
			}
		}
		
		public void HandleTrialOverInput()
		{
			// Only the first base's controller can use the trial dialog.
			PlayerIndex index = missileBaseList[0].GamerIndex;
			
			if (!Guide.IsVisible)
			{
				if (Game1.IsButtonHit(index, Buttons.Y))
				{
					if (index.CanBuyGame())
					{
						Guide.ShowMarketplace(index);
					}
					else
					{
						String message = "Please sign in with Xbox Live account!";
						Vector2 measure = Game1.showcard18pt.MeasureString(message);
						FloatingText.QueueMessage((int)(Game1.TitleSafeArea.Center.X - (measure.X / 2.0f)),
							Game1.TitleSafeArea.Bottom - (Game1.showcard18pt.LineSpacing * 2), 3000, message, Color.Red, false,
							true, false, true);
					}
				}
				
				if (Game1.IsButtonHit(index, Buttons.B))
				{
					resetToMenu(this, null);
				}
			}

			// The dialog closes by itself once trial mode ends, for example after a purchase. The
			// game stays paused until the pausing player resumes.
			if (!Guide.IsTrialMode)
			{
				showTrialDialog = false;
			}
		}
		
		/// <summary>
		/// Spawns the enemies for the current wave number. Waves 1 to 18, 20, 25 and 30 are
		/// scripted and all others use the random default mix.
		/// </summary>
		public void StartWave()
		{
			// Rumble left over from the previous wave is stopped before the new one begins.
			RumbleManager.StopAllRumbling();
			waveInfoTimer = currentTime;
			switch(waveNumber)
			{
			case 1:
				CreateNewPiggies(5);
				CreatePowerUp(PowerUpType.MINIBLASTER);
				CreateSqueePigBonus();
				break;
			case 2:
				CreateNewPiggies(5);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreatePowerUp(PowerUpType.LASER);
				break;
			case 3:
				CreateNewPiggies(5);
				CreateLeftSideCarpetBomber(4);
				CreatePowerUp(PowerUpType.SHIELD);
				break;
			case 4:
				CreateNewPiggies(5);
				CreateHelicopterBomber(5);
				CreateRandomPowerUp();
				CreateHelicopterBomber(5);
				break;
			case 5:
				CreateNewPiggies(5);
				CreateHelicopterBomber(5);
				CreateLeftSideCarpetBomber(4);
				CreateRightSideCarpetBomber(4);
				CreateDiveBomber(8);
				CreateRandomPowerUp();
				break;
			case 6:
				// Next(0, 3) == 1 is a one-in-three chance of a kitty wave instead of pigs.
				if (Game1.randomNumber.Next(0, 3) == 1)
				{
					CreateNewKitties(10);
				}
				else
				{
					CreateNewPiggies(10);
				}
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				break;
			case 7:
				CreateNewPiggies(10);
				CreateLeftSideCarpetBomber(4);
				CreateRightSideCarpetBomber(4);
				CreateRandomPowerUp();
				break;
			case 8:
				CreateNewPiggies(10);
				CreateRandomPowerUp();
				CreateHelicopterBomber(5);
				CreateHelicopterBomber(5);
				CreateHelicopterBomber(5);
				break;
			case 9:
				CreateNewPiggies(10);
				CreateHelicopterBomber(5);
				CreateHelicopterBomber(5);
				CreateHelicopterBomber(5);
				break;
			case 10:
				CreateNewPiggies(10);
				CreateLeftSideCarpetBomber(4);
				CreateRightSideCarpetBomber(4);
				CreateLeftSideCarpetBomber(4);
				CreateRightSideCarpetBomber(4);
				CreateRandomPowerUp();
				CreateNinja();
				break;
			case 11:
				CreateNewPiggies(15);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateLeftSideCarpetBomber(4);
				CreateRightSideCarpetBomber(4);
				CreateRandomPowerUp();
				break;
			case 12:
				if (Game1.randomNumber.Next(0, 3) == 1)
				{
					CreateNewKitties(15);
				}
				else
				{
					CreateNewPiggies(15);
				}
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateLeftSideCarpetBomber(4);
				CreateRightSideCarpetBomber(4);
				CreateRandomPowerUp();
				break;
			case 13:
				// Wave 13 ends the trial: the dialog is shown and the game paused for the first
				// player, though the wave is still spawned behind it.
				if (Guide.IsTrialMode)
				{
					showTrialDialog = true;
					gamePaused = true;
					pausingPlayer = missileBaseList[0].GamerIndex;
				}
				CreateNewPiggies(15);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateRandomPowerUp();
				
				break;
			case 14:
				CreateNewPiggies(15);
				CreateLeftSideCarpetBomber(4);
				CreateRightSideCarpetBomber(4);
				CreateLeftSideCarpetBomber(4);
				CreateRightSideCarpetBomber(4);
				CreateRandomPowerUp();
				break;
			case 15:
				CreateNewPiggies(15);
				CreateLeftSideCarpetBomber(4);
				CreateRightSideCarpetBomber(4);
				CreateHelicopterBomber(5);
				CreateHelicopterBomber(5);
				CreateHelicopterBomber(5);
				CreateRandomPowerUp();
				CreateNinja();
				CreateNinja();
				break;
			case 16:
				CreateNinja();
				CreateNinja();
				CreateNinja();
				CreateNinja();
				CreateHelicopterBomber(5);
				CreateHelicopterBomber(5);
				CreateHelicopterBomber(5);
				CreateNewPiggies(10);
				break;
			case 17:
				CreateHelicopterBomber(5);
				CreateHelicopterBomber(5);
				CreateHelicopterBomber(5);
				CreateHelicopterBomber(5);
				CreateHelicopterBomber(5);
				CreateHelicopterBomber(5);
				CreateHelicopterBomber(5);
				CreateHelicopterBomber(5);
				CreateHelicopterBomber(5);
				CreateLeftSideCarpetBomber(4);
				CreateRightSideCarpetBomber(4);
				CreateLeftSideCarpetBomber(4);
				CreateRightSideCarpetBomber(4);
				break;
			case 18:
				CreateNewKitties(15);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateNinja();
				CreateNinja();
				break;
			case 20:
				CreateNinja();
				CreateNinja();
				CreateNinja();
				CreateNinja();
				CreateNinja();
				CreateNinja();
				CreateNinja();
				CreateNinja();
				CreateNinja();
				CreateNinja();
				CreateLeftSideCarpetBomber(4);
				CreateRightSideCarpetBomber(4);
				break;
			case 25:
				CreateNewPiggies(5);
				CreateDiveBomber(8);
				CreateNinja();
				CreateNinja();
				CreateNinja();
				CreateNinja();
				CreateNinja();
				CreateNinja();
				CreateNinja();
				CreateHelicopterBomber(5);
				CreateLeftSideCarpetBomber(4);
				CreateRightSideCarpetBomber(4);
				break;
			case 30:
				CreateNewPiggies(5);
				CreateNinja();
				CreateNinja();
				CreateNinja();
				CreateNinja();
				CreateNinja();
				CreateNinja();
				CreateNinja();
				CreateNinja();
				CreateNinja();
				CreateNinja();
				CreateNewKitties(5);
				break;
			// The default mix adds ninjas and a power-up with an even chance each, since Next(0,
			// 2) returns 0 or 1.
			default:
				CreateNewPiggies(10);
				if (Game1.randomNumber.Next(0, 3) == 1)
				{
					CreateNewKitties(10);
				}
				else
				{
					CreateNewPiggies(10);
				}
				CreateLeftSideCarpetBomber(4);
				CreateRightSideCarpetBomber(4);
				CreateHelicopterBomber(5);
				CreateHelicopterBomber(5);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				if (Game1.randomNumber.Next(0, 2) == 0)
				{
					CreateNinja();
					CreateNinja();
				}
				if (Game1.randomNumber.Next(0, 2) == 1)
				{
					CreateRandomPowerUp();
				}
				break;
			}
				
			//dirty hack for squee pig bonus
			if (waveNumber > 4 && waveNumber % 5 == 0)
			{
				CreateSqueePigBonus();
			}
			
			//Dirty hack for random speech
			Game1.gameDialogue.QueueBadSpeech(missileBaseList[0]);
			
		}
		
		/// <summary>
		/// Mid-wave reinforcements, called once per wave 7000 ms after it starts. The default case
		/// adds a full mix with a one-in-three chance of three ninjas and a one-in-ten chance of a
		/// power-up.
		/// </summary>
		public void HalfPoint()
		{
			halfPointDone = true;
			switch(waveNumber)
			{
			case 1:
				CreateNewPiggies(5);
				break;
			case 2:
				CreateNewPiggies(5);
				break;
			case 3:
				if (Game1.randomNumber.Next(0, 3) == 1)
				{
					CreateNewKitties(5);
				}
				else
				{
					CreateNewPiggies(5);
				}
				break;
			case 4:
				CreateNewPiggies(5);
				break;
			case 5:
				CreateNewPiggies(5);
				break;
			case 6:
				if (Game1.randomNumber.Next(0, 3) == 1)
				{
					CreateNewKitties(10);
				}
				else
				{
					CreateNewPiggies(10);
				}
				break;
			case 7:
				CreateNewPiggies(10);
				break;
			case 8:
				CreateNewPiggies(10);
				break;
			case 9:
				CreateNewPiggies(10);
				break;
			case 10:
				if (Game1.randomNumber.Next(0, 3) == 1)
				{
					CreateNewKitties(10);
				}
				else
				{
					CreateNewPiggies(10);
				}
				break;
			case 11:
				CreateNewPiggies(15);
				break;
			case 12:
				if (Game1.randomNumber.Next(0, 3) == 1)
				{
					CreateNewKitties(10);
				}
				else
				{
					CreateNewPiggies(10);
				}
				break;
			case 13:
				CreateNewPiggies(15);
				break;
			case 14:
				CreateNewPiggies(15);
				break;
			case 15:
				if (Game1.randomNumber.Next(0, 3) == 1)
				{
					CreateNewKitties(10);
				}
				else
				{
					CreateNewPiggies(10);
				}
				break;
			default:
				//randomly include kitties
				CreateNewPiggies(5);
				if (Game1.randomNumber.Next(0, 3) == 1)
				{
					CreateNewKitties(10);
				}
				else
				{
					CreateNewPiggies(10);
				}
				CreateLeftSideCarpetBomber(4);
				CreateRightSideCarpetBomber(4);
				CreateHelicopterBomber(5);
				CreateHelicopterBomber(5);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				CreateDiveBomber(8);
				if (Game1.randomNumber.Next(0, 3) == 1)
				{
					CreateNinja();
					CreateNinja();
					CreateNinja();
				}
				if (Game1.randomNumber.Next(0, 10) == 5)
				{
					CreateRandomPowerUp();
				}
				break;
			}
			
			//halfway through every tenth wave do squee pig bonus
			if (waveNumber > 4 && waveNumber % 10 == 0)
			{
				CreateSqueePigBonus();
			}
		}
		
		
		#region Four Player Missile Base Positions
		/// <summary>
		/// The four bases sit 240 pixels apart at Y = 500; any other index falls back to the screen
		/// centre.
		/// </summary>
		private Vector2 MissileBasePositionFourPlayer(PlayerIndex index)
		{
			float missileBaseY = 500;
			switch(index)
			{
			case PlayerIndex.One:
				return new Vector2(240, missileBaseY);
			case PlayerIndex.Two:
				return new Vector2(480, missileBaseY);
			case PlayerIndex.Three:
				return new Vector2(720, missileBaseY);
			case PlayerIndex.Four:
				return new Vector2(960, missileBaseY);
			default:
				return new Vector2(Game1.ScreenWidth / 2, missileBaseY);
			}
		}
		
		/// <summary>
		/// Score slots match the base X positions, just above the title-safe area.
		/// </summary>
		private Vector2 ScorePositionFourPlayer(PlayerIndex index)
		{
			float scoreY = Game1.TitleSafeArea.Top - Game1.showcard18pt.LineSpacing;
			switch(index)
			{
			case PlayerIndex.One:
				return new Vector2(240, scoreY);
			case PlayerIndex.Two:
				return new Vector2(480, scoreY);
			case PlayerIndex.Three:
				return new Vector2(720, scoreY);
			case PlayerIndex.Four:
				return new Vector2(960, scoreY);
			default:
				return new Vector2(Game1.ScreenWidth / 2, scoreY);
			}
		}
		#endregion
		#region Three Player Missile Base Positions
		/// <summary>
		/// The three bases are spaced 300 pixels apart.
		/// </summary>
		private Vector2 MissileBasePositionThreePlayer(PlayerIndex index)
		{
			float missileBaseY = 500;
			switch(index)
			{
			case PlayerIndex.One:
				return new Vector2(300, missileBaseY);
			case PlayerIndex.Two:
				return new Vector2(600, missileBaseY);
			case PlayerIndex.Three:
				return new Vector2(900, missileBaseY);
			default:
				return new Vector2(Game1.ScreenWidth / 2, missileBaseY);
			}
		}
		
		private Vector2 ScorePositionThreePlayer(PlayerIndex index)
		{
			float scoreY = Game1.TitleSafeArea.Top - Game1.showcard18pt.LineSpacing;
			switch(index)
			{
			case PlayerIndex.One:
				return new Vector2(300, scoreY);
			case PlayerIndex.Two:
				return new Vector2(600, scoreY);
			case PlayerIndex.Three:
				return new Vector2(900, scoreY);
			default:
				return new Vector2(Game1.ScreenWidth / 2, scoreY);
			}
		}
		#endregion
		#region Two Player Missile Base Positions
		private Vector2 MissileBasePositionTwoPlayer(PlayerIndex index)
		{
			float missileBaseY = 500;
			switch(index)
			{
			case PlayerIndex.One:
				return new Vector2(400, missileBaseY);
			case PlayerIndex.Two:
				return new Vector2(800, missileBaseY);
			default:
				return new Vector2(Game1.ScreenWidth / 2, missileBaseY);
			}
		}
		
		/// <summary>
		/// The two score slots are at 300 and 800, while the bases stand at 400 and 800.
		/// </summary>
		private Vector2 ScorePositionTwoPlayer(PlayerIndex index)
		{
			float scoreY = Game1.TitleSafeArea.Top - Game1.showcard18pt.LineSpacing;
			switch(index)
			{
			case PlayerIndex.One:
				return new Vector2(300, scoreY);
			case PlayerIndex.Two:
				return new Vector2(800, scoreY);
			default:
				return new Vector2(Game1.ScreenWidth / 2, scoreY);
			}
		}
		#endregion
		
		/// <summary>
		/// Starts at a random index and walks forward, wrapping to index 0 once, and stops on
		/// reaching the start again. It returns the first enemy that is alive and strictly between
		/// X = 0 and the screen width, or null. With five enemies and a start of 3, it checks 3, 4,
		/// 0, 1, 2 and 3.
		/// </summary>
		private FlyingObject AquireRandomTarget()
		{
			if (flyingObjectList == null || flyingObjectList.Count == 0)
				return null;
			
			int randNum = GameHelpers.randGen.Next(0, flyingObjectList.Count);
			//keep track if we've wrapped around the list
			bool wrapAround = false;
			
			for (int i = randNum; i < flyingObjectList.Count; i++)
			{
				if ((flyingObjectList[i].CurState != FlyingObjectStates.DYING) &&
				    (flyingObjectList[i].CurState != FlyingObjectStates.DEAD) && 
				    (flyingObjectList[i].Pos.X > 0 &&
				    flyingObjectList[i].Pos.X < Game1.ScreenWidth))
				{
					return flyingObjectList[i];
				}
				else
				{
					if (!wrapAround)
					{
						if (i == flyingObjectList.Count - 1)
						{
							wrapAround = true;
							// The loop's i++ runs right after this and brings i to index 0.
							i = -1;
						}
					}
					else
					{
						if (i == randNum)
						{
							break;
						}
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// If no base matches, the first base gets the reward. With no bases at all, a new base is
		/// returned that is not in the list, so its reward has no effect on play.
		/// </summary>
		private MissleBase GetBaseByPlayerIndex(PlayerIndex index)
		{
			for (int i = 0; i < missileBaseList.Count; i++)
			{
				if (missileBaseList[i].GamerIndex == index)
				{
					return missileBaseList[i];
				}
			}
			if (missileBaseList != null && missileBaseList.Count > 0)
				return missileBaseList[0];
			
			return new MissleBase(0, 0, PlayerIndex.One);
		}
		
		/// <summary>
		/// The entry goes in at the first slot whose score it strictly beats. Lower entries shift
		/// down one and the last is dropped. For example, [500, 300, 100] with a new 300 becomes
		/// [500, 300, 300], since ties rank below. The table is only saved if something changed.
		/// </summary>
		private void RegisterScore(HighScoreEntry entry)
		{
			bool savedScore = false;
			
			for (int i = 0; i < highScores.Length; i++)
			{
				if (entry.Score > highScores[i].Score)
				{
					//move entries down one
					for (int j = highScores.Length - 1; j > i; j--)
					{
						highScores[j] =
							new HighScoreEntry(highScores[j-1].Name, highScores[j-1].Score, 
							highScores[j-1].Wave, highScores[j-1].Time);
					}
					highScores[i] = entry;
					
					savedScore = true;
					
					break;
				}
			}
			
			if (savedScore)
			{
				if (singlePlayer)
				{
					GameHelpers.SaveHighScores(highScores);
				}
				else
				{
					GameHelpers.SaveMultiHighScores(highScores);
				}
			}
		}
		
		/// <summary>
		/// Scoring stops at game over, and points go to the first base with a matching controller.
		/// </summary>
		private void AddScoreForPlayer(PlayerIndex index, int amount)
		{
			if (gameOver)
				return;
			
			for (int i = 0; i < missileBaseList.Count; i++)
			{
				if (missileBaseList[i].GamerIndex == index)
				{
					missileBaseList[i].Score += amount;
					break;
				}
			}
		}
		

		#region Handle gameover stuff
		/// <summary>
		/// Current Y of the board, eased toward gameOverTargPos in Update.
		/// </summary>
		private float gameOverYpos = 0.0f;
		private float gameOverTargPos;
		
		/// <summary>
		/// Rebuilt every frame from gameOverYpos so the board slides into place; the layout
		/// positions follow it.
		/// </summary>
		public void DrawHighScores(SpriteBatch sb)
		{
			//Draw High Scores
			drawAreaHS = new Rectangle(
				Game1.TitleSafeArea.Center.X - 350,
				(int)gameOverYpos,
				700, 500);
			sb.Draw(Game1.debugTexture, drawAreaHS, null, Game1.bgPinkTransparent, 0.0f, Vector2.Zero, SpriteEffects.None, 0.19f);
			
			string hStr = "HIGH SCORES:";
			Vector2 hMeasure = Game1.showcard24pt.MeasureString(hStr);
			Vector2 headerPos = new Vector2(
				drawAreaHS.Center.X - (hMeasure.X / 2.0f),
				drawAreaHS.Top + 10);
				
			sb.DrawString(Game1.showcard24pt, hStr, new Vector2(headerPos.X + 1.0f, headerPos.Y + 1.0f), Color.Black, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.18f);
			sb.DrawString(Game1.showcard24pt, hStr, headerPos, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.17f); 
				
			string playerStr = "Player";
			string scoreStr = "Score";
			string waveStr = "Wave";
			string timeStr = "Time";
				
			// Each column is one multi-line string: its header, then one row per entry, joined
			// with newlines.
			for (int i = 0; i < highScores.Length; i++)
			{
				playerStr = playerStr + "\n" + highScores[i].Name;
				scoreStr = scoreStr + "\n" + highScores[i].Score.ToString();
				waveStr = waveStr + "\n" + highScores[i].Wave.ToString();
				timeStr = timeStr + "\n" + highScores[i].Time.ToString();
			}	
			
			Vector2 measurePS = Game1.showcard18pt.MeasureString(playerStr);
			Vector2 measureSS = Game1.showcard18pt.MeasureString(scoreStr);
			Vector2 measureWS = Game1.showcard18pt.MeasureString(waveStr);
			
			Vector2 playerColPos = new Vector2(
				drawAreaHS.Left + 100,
				headerPos.Y + hMeasure.Y + 10);
			// Each column starts 20 pixels past the measured width of the one before it, so wide
			// names push the columns to the right.
			Vector2 scoreColPos = new Vector2(
				playerColPos.X + measurePS.X + 20,
				playerColPos.Y);
			Vector2 waveColPos = new Vector2(
				scoreColPos.X + measureSS.X + 20,
				playerColPos.Y);
			Vector2 timeColPos = new Vector2(
				waveColPos.X + measureWS.X + 20,
				playerColPos.Y);
			
			sb.DrawString(Game1.showcard18pt, playerStr, new Vector2(playerColPos.X + 1.0f, playerColPos.Y + 1.0f), Color.Black, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.18f);
			
			sb.DrawString(Game1.showcard18pt, scoreStr, new Vector2(scoreColPos.X + 1.0f, scoreColPos.Y + 1.0f), Color.Black, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.18f);
			
			sb.DrawString(Game1.showcard18pt, waveStr, new Vector2(waveColPos.X + 1.0f, waveColPos.Y + 1.0f), Color.Black, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.18f);
			
			sb.DrawString(Game1.showcard18pt, timeStr, new Vector2(timeColPos.X + 1.0f, timeColPos.Y + 1.0f), Color.Black, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.18f);
			
			sb.DrawString(Game1.showcard18pt, playerStr, playerColPos, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.17f);
			
			sb.DrawString(Game1.showcard18pt, scoreStr, scoreColPos, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.17f);
			
			sb.DrawString(Game1.showcard18pt, waveStr, waveColPos, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.17f);
			
			sb.DrawString(Game1.showcard18pt, timeStr, timeColPos, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.17f);
			
			// The first line of each column is drawn again in yellow at a lower depth, over the
			// white header.
			sb.DrawString(Game1.showcard18pt, "Player", playerColPos, Color.Yellow, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.16f);
			
			sb.DrawString(Game1.showcard18pt, "Score", scoreColPos, Color.Yellow, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.16f);
			
			sb.DrawString(Game1.showcard18pt, "Wave", waveColPos, Color.Yellow, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.16f);
			
			sb.DrawString(Game1.showcard18pt, "Time", timeColPos, Color.Yellow, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.16f);
			
			//draw options
			DrawBackMessage(
					new Vector2(
					drawAreaHS.Right - 10,
					drawAreaHS.Bottom - 32),
					sb, false, 0.15f);
						
			DrawAgainMessage(
					new Vector2 (drawAreaHS.Left + 10,
					drawAreaHS.Bottom - 32),
					sb);
		}
		#endregion
		
		#region Draw Common Messages
		
		/// <summary>
		/// With leftAlign, pos is the button's top-left corner and the text follows it. Otherwise
		/// pos.X is where the text ends, and the button sits 4 pixels left of the text. For
		/// example, pos.X = 1000 with a 120-pixel text puts the button at 848 to 876 and the text
		/// at about 879.
		/// </summary>
		private void DrawBackMessage(Vector2 pos, SpriteBatch sb, bool leftAlign, float baseLayer)
		{
			String message = "Main Menu";
			Rectangle rect;
			if (leftAlign)
			{
				rect = new Rectangle((int)pos.X, (int)pos.Y, 28, 28);
				Vector2 messagePos = new Vector2(rect.Right + 3, rect.Top);
		
				sb.Draw(Game1.xbBbtnTex, rect, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, baseLayer);
				
				sb.DrawString(Game1.showcard18pt, message, new Vector2(messagePos.X + 1.0f, messagePos.Y + 1.0f), Color.Black, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, baseLayer - 0.001f);
				
				sb.DrawString(Game1.showcard18pt, message, messagePos, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, baseLayer - 0.002f);
				
				return;
			}
			
			Vector2 measure = Game1.showcard18pt.MeasureString(message);
			Vector2 ipos = new Vector2(pos.X - measure.X, pos.Y);
			rect = new Rectangle((int)(ipos.X - 32.0f), (int)pos.Y, 28, 28);
			sb.Draw(Game1.xbBbtnTex, rect, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, baseLayer);
			
			sb.DrawString(Game1.showcard18pt, message, new Vector2(ipos.X + 1.0f, ipos.Y + 1.0f), Color.Black, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, baseLayer - 0.001f);
			
			sb.DrawString(Game1.showcard18pt, message, new Vector2(rect.Right + 3, rect.Top), Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, baseLayer - 0.002f);
		}
		
		/// <summary>
		/// X button with "TRY AGAIN!" 5 pixels to its right, matching the X restart in
		/// HandleGameInput.
		/// </summary>
		private void DrawAgainMessage(Vector2 pos, SpriteBatch sb)
		{
			String message = "TRY AGAIN!";
			
			Rectangle rect = new Rectangle((int)pos.X, (int)pos.Y, 28, 28);
			Vector2 mpos = new Vector2(rect.Right + 5, pos.Y);
			sb.Draw(Game1.xbXbtnTex, rect, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.17f);
			
			sb.DrawString(Game1.showcard18pt, message, new Vector2(mpos.X + 1.0f, mpos.Y + 1.0f), Color.Black, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.17f);
			
			sb.DrawString(Game1.showcard18pt, message, mpos, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.16f);
		}
		
		/// <summary>
		/// A button with "RESUME" to its right, matching the A press that resumes in
		/// HandleGameInput.
		/// </summary>
		private void DrawResumeMessage(Vector2 pos, SpriteBatch sb)
		{
			String message = "RESUME";
			
			Rectangle rect = new Rectangle((int)pos.X, (int)pos.Y, 28, 28);
			Vector2 mpos = new Vector2(rect.Right + 5, pos.Y);
			sb.Draw(Game1.xbAbtnTex, rect, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.17f);
			
			sb.DrawString(Game1.showcard18pt, message, new Vector2(mpos.X + 1.0f, mpos.Y + 1.0f), Color.Black, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.17f);
			
			sb.DrawString(Game1.showcard18pt, message, mpos, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.16f);
		}
		
		/// <summary>
		/// The text is centred vertically on the 28-pixel button, with a 2-pixel shadow. Low depths
		/// keep it in front of the trial dialog.
		/// </summary>
		private void DrawBuyMessage(SpriteBatch sb, Vector2 pos)
		{
			Rectangle rect = new Rectangle((int)pos.X, (int)pos.Y, 28, 28);
			String message = "Buy Game!";
			Vector2 measure = Game1.showcard18pt.MeasureString(message);
			Vector2 mpos = new Vector2(rect.Right + 5, rect.Center.Y - (measure.Y / 2.0f));
			
			sb.Draw(Game1.xbYbtnTex, rect, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.07f);
			
			sb.DrawString(Game1.showcard18pt, message, new Vector2(mpos.X + 2, mpos.Y + 2), Color.Black, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.06f);
				
			sb.DrawString(Game1.showcard18pt, message, mpos, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.05f);
		}
		#endregion
	}
}
