/*
 * Plays voice lines for two sides, with at most one clip active per side. Good lines belong to a
 * FlyingObject and bad lines to a MissleBase. Each Queue method picks a random clip from the lists
 * filled by LoadAudioContent, makes an instance panned to the speaker's position and plays it.
 * Update must run every frame. It re-pans each active clip to its speaker, stops a clip whose
 * speaker is gone, dying or hit, and clears the speaking flag once the clip has stopped. A side
 * accepts a new Queue call only after its flag is cleared. The good side also replays its clip
 * once when the speaker moves far enough onto the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;


namespace AirAssault
{
    public class AudioHelper
    {
        List<SoundEffect> goodSoundList;
        List<SoundEffect> badSoundList;
        bool badBunnySpeaking;
        bool goodBunnySpeaking;
        /// <summary>
        /// Set once Update has made its position-triggered Play call for the current good clip. It
        /// is cleared when the clip ends, when the speaker dies, or when a new clip is queued.
        /// </summary>
        bool goodBunnySpoke;
        FlyingObject currentGoodSpeaker;
        MissleBase currentBadSpeaker;
        SoundEffectInstance goodBunnySound;
        SoundEffectInstance badBunnySound;
        
        public AudioHelper()
        {
            goodSoundList = new List<SoundEffect>();
            badSoundList = new List<SoundEffect>();

            badBunnySpeaking = false;
            goodBunnySpeaking = false;
            goodBunnySpoke = false;
        }

        /// <summary>
        /// Must run before either Queue method. They pick with Next(0, Count), which gives 0 for an
        /// empty list, and indexing an empty list throws. The six good and five bad clips are
        /// chosen with equal odds.
        /// </summary>
        public void LoadAudioContent(ContentManager Content)
        {
            //load good bunny sound effects
            goodSoundList.Add(Content.Load<SoundEffect>("SoundEffects/gBombardTheTraitor"));
            goodSoundList.Add(Content.Load<SoundEffect>("SoundEffects/gKillBunnyWinRainbow"));
            goodSoundList.Add(Content.Load<SoundEffect>("SoundEffects/gMeanBunniesSuck"));
            goodSoundList.Add(Content.Load<SoundEffect>("SoundEffects/gRainbowsEveryone"));
            goodSoundList.Add(Content.Load<SoundEffect>("SoundEffects/gTakeEmDown"));
            goodSoundList.Add(Content.Load<SoundEffect>("SoundEffects/gYouHaveGoneFarEnough"));

            //bad bunny sound effects
            badSoundList.Add(Content.Load<SoundEffect>("SoundEffects/bComeGetIt"));
            badSoundList.Add(Content.Load<SoundEffect>("SoundEffects/bHopeYourEggsRot"));
            badSoundList.Add(Content.Load<SoundEffect>("SoundEffects/bTasteTheLaser"));
            badSoundList.Add(Content.Load<SoundEffect>("SoundEffects/bYourTimeHasCome"));
            badSoundList.Add(Content.Load<SoundEffect>("SoundEffects/bYouThreatenMe"));
        }

        public void Update(GameTime gameTime)
        {
            // The checks run in order. A finished clip frees the channel first. Next, a missing,
            // dying or dead speaker cuts the clip off. Only a live speaker gets re-panned and its
            // one-time replay.
            if (goodBunnySpeaking)
            {
                if (goodBunnySound.State == SoundState.Stopped)
                {
                    goodBunnySpeaking = false;
                    goodBunnySpoke = false;
                }
                else if (currentGoodSpeaker == null || currentGoodSpeaker.CurState == FlyingObjectStates.DYING || currentGoodSpeaker.CurState == FlyingObjectStates.DEAD)
                {
                    goodBunnySpeaking = false;
                    goodBunnySpoke = false;
                    if (goodBunnySound.State != SoundState.Stopped)
                        goodBunnySound.Stop(true);
                }
                else if (goodBunnySound != null && currentGoodSpeaker != null)
                {
                    goodBunnySound.Pan = GameHelpers.GetPanValue(currentGoodSpeaker.Pos);

                    // Replays once when the speaker crosses a third of the screen in its direction
                    // of travel. With ScreenWidth 1280, a speaker moving left triggers below X 854
                    // (1280 - 426). A speaker moving right, or with zero X velocity, triggers
                    // above X 426.
                    if (goodBunnySpoke == false)
                    {
                        if (currentGoodSpeaker.Vel.X < 0)
                        {
                            if (currentGoodSpeaker.Pos.X < Game1.ScreenWidth - (Game1.ScreenWidth / 3))
                            {
                                goodBunnySound.Play();
                                goodBunnySpoke = true;
                            }
                        }
                        else
                        {
                            if (currentGoodSpeaker.Pos.X > Game1.ScreenWidth / 3)
                            {
                                goodBunnySound.Play();
                                goodBunnySpoke = true;
                            }
                        }
                    }
                }
            }

            if (badBunnySpeaking)
            {
                // A bad clip gets no replay. Once it stops, the channel is freed so QueueBadSpeech
                // can start another.
                if (badBunnySound.State == SoundState.Stopped)
                {
                    badBunnySpeaking = false;
                    return;
                }

                // A hit or exploded missile silences its line at once rather than letting it run
                // out.
                if (currentBadSpeaker.IsExploded || currentBadSpeaker.Hit)
                {
                    badBunnySpeaking = false;
                    if (badBunnySound.State != SoundState.Stopped)
                        badBunnySound.Stop(true);
                }
                else if (badBunnySound != null && currentBadSpeaker != null)
                {
                    badBunnySound.Pan = GameHelpers.GetPanValue(currentBadSpeaker.Pos);
                }
            }
        }

        /// <summary>
        /// Ignored while a good clip is active, so overlapping calls neither replace the speaker
        /// nor restart the sound. Each accepted call makes a fresh SoundEffectInstance so that pan
        /// and volume belong to this clip alone.
        /// </summary>
        public void QueueGoodSpeech(FlyingObject speaker)
        {
            if (goodBunnySpeaking == false)
            {
                currentGoodSpeaker = speaker;
                goodBunnySpeaking = true;
                goodBunnySpoke = false;

                int rand = Game1.randomNumber.Next(0, goodSoundList.Count);
                goodBunnySound = goodSoundList[rand].CreateInstance();
                goodBunnySound.Pan = GameHelpers.GetPanValue(speaker.Pos);
                goodBunnySound.Volume = 1;

                goodBunnySound.Play();
            }
        }

        public void QueueBadSpeech(MissleBase speaker)
        {
            if (badBunnySpeaking == false)
            {
                currentBadSpeaker = speaker;
                badBunnySpeaking = true;

                int rand = Game1.randomNumber.Next(0, badSoundList.Count);
                badBunnySound = badSoundList[rand].CreateInstance();
                badBunnySound.Pan = GameHelpers.GetPanValue(speaker.Pos);
                badBunnySound.Volume = 1;

                badBunnySound.Play();
            }
        }

        /// <summary>
        /// Replacing the speaker here changes whose position Update pans to and whose death cuts
        /// the clip, without touching the sound.
        /// </summary>
        public FlyingObject CurGoodSpeaker
        {
            get { return currentGoodSpeaker; }
            set { currentGoodSpeaker = value; }
        }

        public MissleBase CurBadSpeaker
        {
            get { return currentBadSpeaker; }
            set { currentBadSpeaker = value; }
        }
    }
}
