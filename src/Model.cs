/*
 * Holds the whole game state for a space shooter: the solar system, player 1's ship, a list of
 * opposing ships, and three lists of moving objects (blaster bolts, missiles and exhaust burns).
 * The constructor builds everything and ends by calling restartGameplay, which resets the counters
 * and calls startGameplay to set up a round. Each tick the host calls updateSimulation to move
 * objects, resolve collisions, respawn ships, score kills and spawn waves or levels, and calls
 * drawModel and drawHealth to render. Input handlers only set flags such as mPlayer1Blaster or
 * m1Reduce; updateSimulation acts on them. In one-player mode mAIList holds the enemies, while in
 * two-player mode its entry at index 0 is player 2's ship.
 */
using System;
using System.Linq;
using UWBGL_XNA_Lib13;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using System.Windows.Forms;
namespace LastStarFighter
{
    public class Model
    {
        /// <summary>
        /// Set through setNumberPlayers. startGameplay tests for 1 while most other methods test
        /// for 2, so the default 0 seen by the constructor takes the two-player setup in
        /// startGameplay but the single-player paths in updateSimulation and drawModel.
        /// </summary>
        private int mNumPlayers;
        /// <summary>
        /// True while a round runs; it is cleared on game over and on pause, set again by
        /// startGameplay or togglePause, and read through gameHasBegun.
        /// </summary>
        private bool mGamePlayBegun;

        private float mGravitationalConstant;
        /// <summary>
        /// Difficulty level handed to every solar system that is built. It starts at 1 in
        /// one-player and 50 in two-player, rises by 10 per level until it passes 80, and
        /// setP1LevelValue caps it at 100.
        /// </summary>
        private float mSunStageFactor;
        private SolarSystem mSolar;
        private UWB_XNADrawHelper mDrawHelper;
        /// <summary>
        /// Scene translation used in drawModel; it is put back to identity whenever the view is
        /// reset to the world box.
        /// </summary>
        private UWB_XFormInfo mXForm;
        private UWB_BoundingBox mWorldBounds;
        /// <summary>
        /// Visible window into the world. It starts as the same box as mWorldBounds, its centre
        /// moves when scrolling is on, and missiles that leave it are culled.
        /// </summary>
        private UWB_BoundingBox mGameViewBounds;
        private UWB_Clock mStopWatch;
        private UWB_Array<StarShip> mAIList;
        /// <summary>
        /// Player 1's current target; drawHealth also shows this ship's health in the second bar.
        /// </summary>
        private StarShip mSelectedShip;
        /// <summary>
        /// Position of mSelectedShip in mAIList. selectNextShip advances it before reading it, and
        /// the removal loop in updateSimulation shifts it down when an earlier ship is deleted.
        /// </summary>
        private int mSelectedShipIndex;
        /// <summary>
        /// Ships spawned per wave; setNumberAIShips and onePlayerUpLevel both hold it to at most 4.
        /// </summary>
        private int mNumberOfShipsToBuild;
        /// <summary>
        /// Extra waves still owed in the current level; one is spawned each time mEnemiesLeft
        /// reaches zero while this is above zero.
        /// </summary>
        private int mNumberOfWaves;

        /// <summary>
        /// Holds Blaster objects only, since updateSimulation casts every entry to Blaster.
        /// </summary>
        private UWB_PrimitiveList mFreeParticles;
        /// <summary>
        /// Holds Missile objects, cast back in updateSimulation for collision and culling.
        /// </summary>
        private UWB_PrimitiveList mMissiles;
        /// <summary>
        /// Holds Burn exhaust objects, dropped once isExpired reports true.
        /// </summary>
        private UWB_PrimitiveList mExaust;

        //player1 specific things
        private StarShip mPlayer1;
        /// <summary>
        /// Held-input flags: while one is true, updateSimulation calls the matching fire method
        /// once per tick.
        /// </summary>
        private Boolean mPlayer1Blaster;
        private Boolean mPlayer1Missile;
        private Color mP1Color;
        private HealthBar mP1HealthBar;
        /// <summary>
        /// While true, updateSimulation calls reduceSpeed on player 1 every tick.
        /// </summary>
        private bool m1Reduce;
        /// <summary>
        /// Ship type code read by createPlayerShip: 0 classic, 1 bird wing, any other value V-wing.
        /// It stays 0 until setPlayer1ShipType runs.
        /// </summary>
        private int mP1CurrType;
        /// <summary>
        /// Reset to 2 per game and raised by 1 per level; a death lowers it, and reaching 0 ends
        /// the game.
        /// </summary>
        private int mP1Lives;
        private int mP1Deaths;
        private int mP1Kills;
        /// <summary>
        /// Consecutive kills since player 1's last death; it multiplies the points awarded for each
        /// kill.
        /// </summary>
        private int mP1KillsInARow;
        private int mPoints;

        //player2 specific things
        private Boolean mPlayer2Blaster;
        private Boolean mPlayer2Missile;
        private Color mP2Color;
        private HealthBar mP2HealthBar;
        private bool m2Reduce;
        private int mP2CurrType;
        private int mP2Lives;
        private int mP2Deaths;
        private int mP2Kills;

        /// <summary>
        /// Public request flag: when set, the next updateSimulation refreshes the health bars and
        /// pulses the first controller, then clears it.
        /// </summary>
        public bool mUpdateHealthBar;

        /// <summary>
        /// Mode flags set only through setWorldBounds: wrapping at the sides, or a view that
        /// follows the player.
        /// </summary>
        private bool mWrappedBounds;
        private bool mScrollingBounds;

        /// <summary>
        /// Enemies still alive in the current wave; onePlayerUpLevel sets it and each removal
        /// lowers it.
        /// </summary>
        private int mEnemiesLeft;

        /// <summary>
        /// Running statistics that no reset method clears; they are read through the getNum
        /// accessors.
        /// </summary>
        private int mNumShipsDestroyed;
        private int mNumBlastersFired;
        private int mNumMissilesFired;

        /// <summary>
        /// XACT audio objects loaded in the constructor; the playSound methods play named cues from
        /// soundBank.
        /// </summary>
        AudioEngine audioEngine;
        SoundBank soundBank;
        WaveBank waveBank;

        //constructor
        public Model()
        {
            mFreeParticles = new UWB_PrimitiveList();
            mMissiles = new UWB_PrimitiveList();
            mExaust = new UWB_PrimitiveList();

            mDrawHelper = new UWB_XNADrawHelper();
            mStopWatch = new UWB_Clock();

            // The world spans 600 by 300 units centred on the origin, and the view starts as an
            // identical box.
            mWorldBounds = new UWB_BoundingBox(new Vector3(-300f, -150f, 0f), new Vector3(300f, 150f, 0f));
            mGameViewBounds = new UWB_BoundingBox(new Vector3(-300f, -150f, 0f), new Vector3(300f, 150f, 0f));
            mSunStageFactor = 1f;
            mXForm = new UWB_XFormInfo();
            mXForm.toIdentity();
            // Because mSolar is a SunnySystem here, the restartGameplay call at the end of the
            // constructor swaps it for a RingSystem.
            mSolar = new SunnySystem(mWorldBounds, 0.01f);

            //init player 1
            mP1Color = new Color(255, 0, 0);
            mPlayer1 = new VWingShip(new Vector3(-100f, -100f, 0f), mP1Color, 1.0f);
            mP1HealthBar = new HealthBar(new Vector3(-290f, -149f, 0f), new Vector3(-230f, -139f, 0f));
            
            //init player 2
            mP2HealthBar = new HealthBar(new Vector3(230f, -149f, 0f), new Vector3(290f, -139f, 0f));
            mP2Color = new Color(0, 0, 255);

            mAIList = new UWB_Array<StarShip>();
            mNumberOfShipsToBuild = 1;

            mGravitationalConstant = 9.8f;
            mGamePlayBegun = false;

            // With mAIList still empty, this sets mSelectedShip to null and returns before
            // touching mPlayer1; the index is left at 1.
            selectNextShip();

            //load audio files
            audioEngine = new AudioEngine("Content\\Audio\\GameAudio.xgs");
            soundBank = new SoundBank(audioEngine, "Content\\Audio\\Sound Bank.xsb");
            waveBank = new WaveBank(audioEngine, "Content\\Audio\\Wave Bank.xwb");

            // Starts the first round at once, so the model is in play as soon as it is
            // constructed.
            restartGameplay();
        }

        /// <summary>
        /// Starts a whole new game: resets lives, kills, points and waves, picks the starting
        /// difficulty from the player count, flips the system type, then sets up the round through
        /// startGameplay.
        /// </summary>
        public void restartGameplay()
        {
            mNumberOfShipsToBuild = 1;
            mP1Deaths = 0;
            mP1Kills = 0;
            mP1Lives = 2;
            mP1KillsInARow = 0;
            mNumberOfWaves = 0;
            mPoints = 0;

            if(mNumPlayers == 2)
                mSunStageFactor = 50;
            else
                mSunStageFactor = 1f;

            mP2Lives = 2;
            mP2Deaths = 0;
            mP2Kills = 0;
            // Alternates the system type on every restart; a SunnySystem becomes a RingSystem and
            // the reverse.
            if (typeof(SunnySystem) == mSolar.GetType())
                mSolar = new RingSystem(mWorldBounds, mSunStageFactor);
            else
                mSolar = new SunnySystem(mWorldBounds, mSunStageFactor);
            startGameplay();
        }

        //starts the gameplay
        public void startGameplay()
        {
            // Rebuilds per-round state (ship lists, projectile lists, system and fire flags) while
            // keeping lives, points and difficulty. AdvanceToNextLevel and restartModel reuse it
            // for that reason.
            mAIList = new UWB_Array<StarShip>();
            mGamePlayBegun = true;
            // The ship is placed at the current system's start point before the system below is
            // rebuilt as the same type with the current mSunStageFactor.
            mPlayer1 = createPlayerShip(mSolar.getPlayer1Start(),1);
            mExaust = new UWB_PrimitiveList();
            mFreeParticles = new UWB_PrimitiveList();
            mMissiles = new UWB_PrimitiveList();

            if(typeof(SunnySystem) == mSolar.GetType())
                mSolar = new SunnySystem(mWorldBounds, mSunStageFactor);
            else
                mSolar = new RingSystem(mWorldBounds, mSunStageFactor);
            //-----------------Player Config-----------------
            if(mNumPlayers == 1)
                onePlayerUpLevel();
            else
            {
                // createPlayerShip with player 2 empties mAIList first, so the appended ship lands
                // at index 0.
                mAIList.append(createPlayerShip(mSolar.getStartingLocations()[0], 2));
                mAIList.getItem(0).setOpponentShip(mPlayer1);
                mSelectedShipIndex = 0;
                mSelectedShip = mAIList.getItem(0);//set the selectedShip as the close one to player since there isnt another AI to shoot
                mP1HealthBar.resetBar();
                mPlayer2Blaster = false;
                mPlayer2Missile = false;
                m2Reduce = false; 
            }
            mPlayer1.setOpponentShip(mSelectedShip);
            mPlayer1Blaster = false;
            mPlayer1Missile = false;
            m1Reduce = false;
            mSelectedShipIndex = 0;
            // Needs a ship at index 0. onePlayerUpLevel supplies one as long as
            // mNumberOfShipsToBuild is at least 1.
            mSelectedShip = mAIList.getItem(0);
            mGamePlayBegun = true;
        }
         
        
        
        //getter for grav constant
        public float getGravitationalConstant()
        {
            return mGravitationalConstant;
        }

        //recalls gameplay to start
        public void restartModel()
        {
            // Restarts the round, then puts player 1 at (-100, -100) with no rotation or velocity,
            // overriding the system's start point.
            startGameplay();
            mPlayer1.getXFormInfo().setTranslation(new Vector3(-100f, -100f, 0f));
            mPlayer1.getXFormInfo().setRotationDegrees(0f);
            mPlayer1.setVelocity(Vector3.Zero);
            mPlayer1.setOpponentShip(mAIList.getItem(0));
            mP1HealthBar.resetBar();

            if (mNumPlayers == 2)
            {
                mP2HealthBar.resetBar();
            }

            

        }


        /// <summary>
        /// Advances the game by one tick. The order is: move objects, system interactions,
        /// blaster-missile hits, player 1 death or respawn, the opposing ships, firing, culling the
        /// three lists, then health bars and vibration. The early returns on game over skip
        /// everything after them.
        /// </summary>
        public void updateSimulation()
        {
            // One reading is taken per tick, so every update in this pass uses the same step.
            float secs = mStopWatch.getSecondsElapsed();

            mFreeParticles.update(secs);
            mMissiles.update(secs);
            mSolar.update(secs);
            if (m1Reduce)
                mPlayer1.reduceSpeed();
            // Passes every moving list and player 1 to the solar system with the same step, after
            // the particles and missiles have moved.
            mSolar.interactAll(mFreeParticles, mMissiles, mAIList, mPlayer1, secs);

            //merge freeparticles and missiles for collision
            int numMissiles = mMissiles.count();
            int numTempFree = mFreeParticles.count();
            for (int i = 0; i < numTempFree; i++)
            {
                Blaster tempFree = (Blaster)mFreeParticles.primitiveAt(i);

                UWB_BoundingVolume freeBound = tempFree.getBoundingVolume(eLevelofDetail.Low);
                //destroy blasters and missiles that collide
                for (int k = 0; k < numMissiles; k++)
                {
                    Missile tempMissile = (Missile)mMissiles.primitiveAt(k);


                    UWB_BoundingVolume missileBound = tempMissile.getBoundingVolume(eLevelofDetail.Low);

                    // A hit marks both objects; the cleanup loops further down take them out of
                    // their lists.
                    if (freeBound.intersects(missileBound))
                    {
                        tempFree.destroy();
                        tempMissile.setIsDead(true);
                    }
                }
            }

            // Requiring both flags lets the explosion finish before the ship is replaced.
            if (mPlayer1.isExploded() && mPlayer1.isDead()) //if player 1 is dead and they have exploded, respawn them. 
            {
                // The new ship is created before the lives check, so even a game over leaves a
                // fresh ship in place.
                mPlayer1 = createPlayerShip(mSolar.getPlayer1Start(),1);
                mP1HealthBar.resetBar();
                mP1Deaths++;
                mP1KillsInARow = 0;
                // With the starting 2 lives, the first death leaves 1 and a respawn; the second
                // leaves 0 and ends the game.
                if (mP1Lives > 0)
                    mP1Lives--;
                if (mNumPlayers == 1)
                {
                    if (mP1Lives == 0)
                    {
                        //if in one player, and out of lives game over!
                        UWB_Utility.mEchoTextBox.Text = "Game Over!";
                        mGamePlayBegun = false;
                        return;
                    }
                    else//if one player, and still some lives left, respawn with a new ship
                    {
                        mPlayer1.setOpponentShip(mSelectedShip);
                        for (int i = 0; i < mAIList.count(); i++)
                            mAIList.getItem(i).setOpponentShip(mPlayer1);
                    }
                }
                else
                {
                    // In two-player mode every death of player 1 scores a kill for player 2.
                    mP2Kills++;  
                    if (mP1Lives == 0) //if there are no more lives left it is gameover and player 2 wins
                    {
                        UWB_Utility.mEchoTextBox.Text = "Player 2 Wins!";
                        mGamePlayBegun = false;
                        return;
                    }
                    else//otherwise set the opponents for the new player1 ship
                    {
                        mPlayer1.setOpponentShip(mSelectedShip);
                        mAIList.getItem(0).setOpponentShip(mPlayer1);
                    }
                }
            }
            mPlayer1.update(secs, false); 
            mPlayer1.collidePrimatives(mFreeParticles, mMissiles, false);
            if (mNumPlayers == 2)
            {
                if (m2Reduce)
                    mAIList.getItem(0).reduceSpeed();
                // Unlike player 1, player 2 is replaced as soon as isDead is true, without waiting
                // for the explosion.
                if (mAIList.getItem(0).isDead()) //player 2 was destroyed
                {
                    mP1Kills++;
                    mP2Deaths++;
                    // Lives are checked before they are lowered: starting from 2, the deaths leave
                    // 1 and then 0, and the third death ends the game.
                    if (mP2Lives == 0) //if there are no more lives left it is gameover and player 1 wins
                    {
                        UWB_Utility.mEchoTextBox.Text = "Player 1 Wins!";
                        mGamePlayBegun = false;
                        return;
                    }
                    else//otherwise respawn player2 with a new ship
                    {
                        mP2Lives--;
                        // The replacement takes the system's first starting location;
                        // createPlayerShip clears the old entry so the new ship sits at index 0.
                        mAIList.append(createPlayerShip(mSolar.getStartingLocations()[0], 2));
                        mPlayer1.setOpponentShip(mSelectedShip);
                        mSelectedShipIndex = 0;
                        mSelectedShip = mAIList.getItem(0);//set the selectedShip as the close one to player since there isnt another AI to shoot
                        mP2HealthBar.resetBar();
                        mAIList.getItem(0).setOpponentShip(mPlayer1);
                        mPlayer1.setOpponentShip(mAIList.getItem(0));
                    }
                }
                mAIList.getItem(0).update(secs, false);
                mAIList.getItem(0).collidePrimatives(mFreeParticles, mMissiles, false);
            }
            else
            {
                // count() is read on every pass, so removals shrink the loop. After a wave or
                // level change the loop continues over the new list's ships.
                for (int i = 0; i < mAIList.count(); i++)
                {
                    StarShip ship = mAIList.getItem(i);
                    //if this ship is dead and exploded, remove it
                    if (ship.isExploded() && ship.isDead())
                    {
                        // Example: in [A,B,C] with B selected at index 1, B's removal selects C at
                        // index 2; after the delete the list is [A,C] and the check below moves
                        // the index to 1, still C. If the last ship is removed, the selection
                        // stays on it until the wave or level setup resets it.
                        if (mAIList.getItem(i) == mSelectedShip)//select next ship if selected is removed
                            selectNextShip(); 
                        mAIList.deleteItem(i); //remove enemy from list, update the count of ships left
                        if (mSelectedShipIndex > i) //the selected ship moved down a slot
                            mSelectedShipIndex--;
                        mNumShipsDestroyed++;
                        mP1KillsInARow++; //use for point sequence
                        // Points grow with the streak: three kills in a row give 100 + 200 + 300 =
                        // 600.
                        mPoints += (100 * mP1KillsInARow); //award points
                        mEnemiesLeft--;
                        mP1Kills++;
                        // Stepping back makes the ship that slid into slot i the next one
                        // examined.
                        i--;
                        // An extra wave is spawned into the now-empty list, or, when none are
                        // owed, the level advances, which rebuilds the round.
                        if (mEnemiesLeft == 0) //all enemies are gone, if there are waves left, spawn another wave, otherwise it is time for next level
                        {
                            if (mNumberOfWaves > 0)
                            {
                                onePlayerUpLevel();
                                mNumberOfWaves--;
                            }
                            else
                                AdvanceToNextLevel();
                        }
                    }
                    // The true flag is passed for AI ships, where player ships get false.
                    ship.update(secs, true);
                    ship.collidePrimatives(mFreeParticles, mMissiles, true);
                }
            }
            // The counters count ticks with the button held, not shots actually produced by the
            // ship.
            if (mPlayer1Blaster)
            {
                mPlayer1.getBlasterFire(false);
                mNumBlastersFired++;
            }
            if (mPlayer1Missile)
            {
                mPlayer1.getMissileFire(false);
                mNumMissilesFired++;
            }
            if (mNumPlayers == 2)
            {
                if (mPlayer2Blaster)
                    mAIList.getItem(0).getBlasterFire(false);
                if (mPlayer2Missile)
                    mAIList.getItem(0).getMissileFire(false);
            }
            //Blater deletion
            int n = mFreeParticles.count();
            for (int i = 0; i < n; i++)
            {
                Blaster tmpBlaster = (Blaster)mFreeParticles.primitiveAt(i);
                if (!tmpBlaster.stillAlive())
                {
                    mFreeParticles.deletePrimitiveAt(i);
                    i--;
                    n--;
                }
            }

            //Exaust deletion
            n = mExaust.count();
            for (int i = 0; i < n; i++)
            {
                Burn temp = (Burn)mExaust.primitiveAt(i);
                if (temp.isExpired())
                {
                    mExaust.deletePrimitiveAt(i);
                    i--;
                    n--;
                }
            }
            //update missiles
            n = mMissiles.count();
            for(int i = 0; i < n; i++)
            {
                Missile temp = (Missile)mMissiles.primitiveAt(i);
                temp.collidePrimatives(mFreeParticles);
                // A missile is removed once it is dead or its bounds no longer meet the visible
                // view, which can happen in a scrolled view even while it is still inside the
                // world.
                if (temp.isDead() || !temp.getBoundingVolume(eLevelofDetail.Low).intersects(mGameViewBounds))
                {
                    mMissiles.deletePrimitiveAt(i);
                    i--;
                    n--;
                }
            }
            // Exhaust is moved after its expired entries are removed, unlike the other lists,
            // which move at the start of the tick.
            mExaust.update(secs);

            //requests that the health bars update their values
            if (mUpdateHealthBar == true)
            {
                mUpdateHealthBar = false;
                //calculate the amount we should extend the bar by the ships health factor
                mP1HealthBar.setHealth((100 * mPlayer1.getHealth()) / 100);
                // A refresh pulses the first controller at half strength; otherwise the vibration
                // below follows each bar's own value.
                GamePad.SetVibration(PlayerIndex.One, 0.5f, 0.5f);
                if (mNumPlayers == 2)
                {
                    mP2HealthBar.setHealth((100 * mAIList.getItem(0).getHealth()) / 100);
                }
            }
            else
            {
                // Each bar's vibration value is divided by 8 before it reaches the controller;
                // player 2's controller is driven only on ticks without a refresh.
                GamePad.SetVibration(PlayerIndex.One, mP1HealthBar.getVibration() / 8, mP1HealthBar.getVibration() / 8);
                if (mNumPlayers == 2)
                    GamePad.SetVibration(PlayerIndex.Two, mP2HealthBar.getVibration() / 8, mP2HealthBar.getVibration() / 8);
            }
        }
        
        /// <summary>
        /// Adds one enemy at the given point, with a random hull, yellow colour, scale 1.5 and a
        /// fixed diagonal drift, aimed at player 1.
        /// </summary>
        public void addAIShip(Vector3 center)
        {
            
            StarShip s;
            // The cast truncates the random value, so 0 gives a classic ship, 1 a bird wing, and 2
            // (or 3, if the range includes it) a V-wing.
            switch ((int)UWB_Utility.UWB_RandomNumber(0f, 3f))
            {
                case 0:
                    s = new ClassicShip(center, new Color(255, 255, 0),1.5f);
                    break;
                case 1:
                    s = new BirdWing(center, new Color(255, 255, 0), 1.5f);
                    break;
                default:
                    s = new VWingShip(center, new Color(255, 255, 0), 1.5f);
                    break;
            }

            s.setVelocity(new Vector3(1.0f, 1.0f, 0.0f));

            s.setOpponentShip(mPlayer1);

            mAIList.append(s);
        }
        
        /// <summary>
        /// Builds a ship for either player from that player's stored type and colour but does not
        /// store it; callers assign or append it. For player 2 it first removes entries from
        /// mAIList so the caller's append lands at index 0.
        /// </summary>
        public StarShip createPlayerShip(Vector3 pos,int playerNum) 
        {
            StarShip temp;
            Color c = new Color(0,0,0);
            int type = 0;

            if (playerNum == 2)
            {
                for (int i = 0; i < mAIList.count(); i++)//removes the 2nd ship
                    mAIList.deleteItem(i);
                type = mP2CurrType;
                c = mP2Color;
            }
            else
            {
                type = mP1CurrType;
                c = mP1Color;
                // Each player 1 spawn resets the scene translation and snaps a scrolled view back
                // to the world box.
                mXForm.toIdentity();
                mGameViewBounds.setCorners(mWorldBounds.getMin(), mWorldBounds.getMax());
            }
            
            switch (type)
            {
                case 0:
                    temp = new ClassicShip(pos, c, 1.0f);
                    break;
                case 1:
                    temp = new BirdWing(pos, c, 1.0f);
                    break;
                default:
                    temp = new VWingShip(pos, c, 1.0f);
                    break;
            }
            return temp;
        }
        
        //return selected ship
        public StarShip getTargetShip()
        {
            return mSelectedShip;
        }

        //tab key case
        public void selectNextShip()
        {
            // The index is advanced first and then wrapped: with 3 ships, index 2 moves to 3,
            // which is not below 3, so selection returns to index 0.
            mSelectedShipIndex += 1;
            int size = mAIList.count();

            // An empty list clears the target and returns without changing player 1's opponent.
            if (size == 0)
            {
                mSelectedShip = null;
                return;
            }
            if (mSelectedShipIndex < size)
                mSelectedShip = mAIList.getItem(mSelectedShipIndex);
            else
            {
                mSelectedShipIndex = 0;
                mSelectedShip = mAIList.getItem(mSelectedShipIndex);
            }
            mPlayer1.setOpponentShip(mSelectedShip);
        }

        //firing spacebar case
        public void setPlayer1Fire(bool fire)
        {
            // The setters for fire and slow-down only store the key state; updateSimulation reads
            // it each tick.
            mPlayer1Blaster = fire;
        }
        
        //fire e key case
        public void setPlayer1Missile(bool fire)
        {
            mPlayer1Missile = fire;
        }

        //firing F key case
        public void setPlayer2Fire(bool fire)
        {
            mPlayer2Blaster = fire;
        }
        
        //fire q key case
        public void setPlayer2Missile(bool fire)
        {
            mPlayer2Missile = fire;
        }
        
        //slow player down case
        public void player1Reduce(bool reduce)
        {
            m1Reduce = reduce;
        }

        //slow player down case
        public void player2Reduce(bool reduce)
        {
            m2Reduce = reduce;
        }
        
        //list accessor method
        public void appendFreeParticles(Blaster b)
        {
            mFreeParticles.append(b);
        }
        
        //list accessor method
        public void appendMissiles(Missile m)
        {
            mMissiles.append(m);
        }

        //list accessor method
        public void appendExaust(Burn b)
        {
            mExaust.append(b);
        }
        public SolarSystem getSolar()
        {
            return mSolar;
        }

        //Grabs the world dimensions
        public void getWorldBounds(ref float width, ref float height)
        {
            // Returns the size through the ref parameters; for the default world this is 600 by
            // 300.
            width = mWorldBounds.width();
            height = mWorldBounds.height();
        }
        //grabs the actual box
        public UWB_BoundingBox getWorldBounds()
        {
            return mWorldBounds;
        }
        //Grabs the game view dimensions
        public void getGameViewBounds(ref float width, ref float height)
        {
            width = mGameViewBounds.width();
            height = mGameViewBounds.height();
        }
        //grabs the actual box
        public UWB_BoundingBox getGameViewBounds()
        {
            return mGameViewBounds;
        }
        //sets the origin of the game view
        public void setGameViewBounds(Vector3 lowerLeft, Vector3 upperRight)
        {
            mGameViewBounds.setCorners(lowerLeft, upperRight);
        }
        public StarShip getPlayer1()
        {
            return mPlayer1;
        }
        /// <summary>
        /// In two-player mode the selected ship is the entry at index 0, which is player 2.
        /// </summary>
        public StarShip getPlayer2()
        {
            if (mNumPlayers == 2)
                return mSelectedShip;
            else
                return null;
        }
        
        public UWB_BoundingBox getWorldBound()
        {
            return mWorldBounds;
        }
        //scrolls depending on the type of scrolling we're using
        public void scrollCheck()
        {
            // Reads the scroll flag through Program's model accessor rather than this instance's
            // own field.
            if (Program.getModel().isScroll())
            {
                // A tiny sphere at the ship's position acts as a point test against the view box.
                UWB_BoundingSphere playerBounds = new UWB_BoundingSphere(mPlayer1.getXFormInfo().getTranslation(), .001f);
                if (!playerBounds.intersects(mGameViewBounds))
                {
                    //cache the values
                    Vector3 min = mGameViewBounds.getMin();
                    Vector3 max = mGameViewBounds.getMax();
                    Vector3 playerPos = mPlayer1.getXFormInfo().getTranslation();
                    Vector3 center = mGameViewBounds.getCenter();

                    //moving right
                    if (playerPos.X > max.X)
                    {
                        // The view moves only by the amount of overshoot: with max.X at 300 and
                        // the player at 310, the centre moves 10 units right and the edge lands on
                        // the player. Corners move on both axes.
                        center.X += (playerPos.X - max.X);

                        //up
                        if (playerPos.Y > max.Y)
                            center.Y += playerPos.Y - max.Y;
                        //down
                        else if (playerPos.Y < min.Y)
                            center.Y -= min.Y - playerPos.Y;
                    }
                        //moving left
                    else if (playerPos.X < min.X)
                    {
                        center.X -= min.X - playerPos.X;

                        //up
                        if (playerPos.Y > max.Y)
                            center.Y += playerPos.Y - max.Y;
                        //down
                        else if (playerPos.Y < min.Y)
                            center.Y -= min.Y - playerPos.Y;

                    }
                        //pure up
                    else if (playerPos.Y > max.Y)
                    {
                        center.Y += playerPos.Y - max.Y;
                    }
                        //pure down
                    else if (playerPos.Y < min.Y)
                    {
                        center.Y -= min.Y - playerPos.Y;
                    }

                    // moveToCenter moves the box to the new centre; the rest of the code relies on
                    // the view keeping the world's 600 by 300 size.
                    mGameViewBounds.moveToCenter(center);
                }
            }
        }

        #region DRAW

        //Drawing Method
        public void drawModel()
        {
            // The push here is matched by the pop at the end, so the view translation does not
            // leak into later drawing such as drawHealth.
            mDrawHelper.initializeModelTransform();
            mDrawHelper.pushModelTransform();

            // Scrolling is resolved before the translation is set, so each frame draws around the
            // view as it stands after this frame's player movement.
            scrollCheck();

            //always subtract games view bound center(should be 0 if you havent drawn the player)
            mXForm.setTranslation(-mGameViewBounds.getCenter());//translate the object a specific amount
            mXForm.setupModelStack(mDrawHelper);
            eLevelofDetail eLOD = mDrawHelper.getLod();

            // The system is drawn at medium detail and everything else at low, in back-to-front
            // order: system, exhaust, ships, bolts, missiles.
            mSolar.draw(eLevelofDetail.Med, mDrawHelper);//draws the basic setup
            //draws the exaust
            mExaust.draw(eLevelofDetail.Low, mDrawHelper);

            mPlayer1.draw(eLevelofDetail.Low, mDrawHelper);
            if (mNumPlayers == 1)
            {
                int howManyShips = mAIList.count();
                for (int i = 0; i < howManyShips; i++)
                {
                    mAIList.getItem(i).draw(eLevelofDetail.Low, mDrawHelper);//draws each of the AI ships
                }
            }
            else
                mAIList.getItem(0).draw(eLevelofDetail.Low, mDrawHelper);//draws player 2
            mFreeParticles.draw(eLevelofDetail.Low, mDrawHelper);//draws the blaster bolts
            mMissiles.draw(eLevelofDetail.Low, mDrawHelper);//draws the missiles
            mDrawHelper.popModelTransform();
        }
        #endregion

        /// <summary>
        /// Recolours the current ship in place. The type codes 0, 1 and 2 map to the three
        /// primitive classes; any other code only updates the stored colour used by later spawns.
        /// </summary>
        public void setPlayer1ShipColor(Color color)
        {
            //set the player1 color
            mP1Color = color;
            int type = mPlayer1.getType();

            switch (type)
            {
                case 0://classic star ship
                    PrimitiveStarShip starShip = (PrimitiveStarShip)mPlayer1.getPrimitive();
                    starShip.setShadingColor(mP1Color);
                    starShip.updateObjectColor();
                    break;
                case 1://bird wing
                    PrimitiveBirdWing birdWing = (PrimitiveBirdWing)mPlayer1.getPrimitive();
                    birdWing.setShadingColor(mP1Color);
                    birdWing.updateObjectColor();
                    break;
                case 2://vwing
                    PrimitiveVWing vWing = (PrimitiveVWing)mPlayer1.getPrimitive();
                    vWing.setShadingColor(mP1Color);
                    vWing.updateObjectColor();
                    break;
            }
        }

        //set player 2's color
        public void setPlayer2ShipColor(Color color)
        {
            // Player 2's ship is the entry at index 0, so this expects two-player mode with that
            // entry present.
            mP2Color = color;
            int type = mAIList.getItem(0).getType();
            switch (type)
            {
                case 0://classic star ship
                    PrimitiveStarShip starShip = (PrimitiveStarShip)mAIList.getItem(0).getPrimitive();
                    starShip.setShadingColor(mP2Color);
                    starShip.updateObjectColor();
                    break;
                case 1://bird wing
                    PrimitiveBirdWing birdWing = (PrimitiveBirdWing)mAIList.getItem(0).getPrimitive();
                    birdWing.setShadingColor(mP2Color);
                    birdWing.updateObjectColor();
                    break;
                case 2://vwing
                    PrimitiveVWing vWing = (PrimitiveVWing)mAIList.getItem(0).getPrimitive();
                    vWing.setShadingColor(mP2Color);
                    vWing.updateObjectColor();
                    break;
            }
        }

        //player 1 ship type
        public void setPlayer1ShipType(int type)
        {
            //recreate the ship
            mP1CurrType = type;
            // Position and velocity are read from the old ship so the replacement continues its
            // motion; the same transform object is handed to the new ship below.
            UWB_XFormInfo xForm = mPlayer1.getXFormInfo();
            Vector3 playerVel = mPlayer1.getVelocity();
            // Codes other than 0 to 2 create no ship, and the settings below are applied to the
            // existing one.
            switch (mP1CurrType)
            {
                case 0://classic star ship
                    mPlayer1 = new ClassicShip(xForm.getTranslation(), mP1Color,1.0f);
                    break;
                case 1://bird wing
                    mPlayer1 = new BirdWing(xForm.getTranslation(), mP1Color,1.0f);
                    break;
                case 2://vwing
                    mPlayer1 = new VWingShip(xForm.getTranslation(), mP1Color,1.0f);
                    break;
            }

            //now set all of the values(use mp1 color, mp2 color)
            mPlayer1.setXFormInfo(xForm);
            mPlayer1.setColor(mP1Color);
            mPlayer1.setVelocity(playerVel);
            mPlayer1.setNewType(type);


            // The new ship keeps the selected target, and every enemy is pointed at it, during
            // play or pause alike.
            mPlayer1.setOpponentShip(mSelectedShip);
            for (int i = 0; i < mAIList.count(); i++)
                mAIList.getItem(i).setOpponentShip(mPlayer1);
        }

        //player 2 ship type
        public void setPlayer2ShipType(int type)
        {
            //recreate the ship
            mP2CurrType = type;
            // The transform and velocity are captured before the old ship is removed from mAIList
            // just below.
            UWB_XFormInfo xForm = mAIList.getItem(0).getXFormInfo();
            Vector3 playerVel = mAIList.getItem(0).getVelocity();
            // A plain StarShip is built first so temp is assigned even when the code is outside 0
            // to 2.
            StarShip temp = new StarShip();
            //old ship has to be removed so the new opponent set isnt getting shot at by the old povided there isnt 2 in list (1 in list basically)
            for(int i = 0; i < mAIList.count();i++)
                mAIList.deleteItem(i);
            switch (mP2CurrType)
            {
                case 0://classic star ship
                    temp = new ClassicShip(xForm.getTranslation(), mP2Color,1.0f);
                    break;
                case 1://bird wing
                    temp = new BirdWing(xForm.getTranslation(), mP2Color,1.0f);
                    break;
                case 2://vwing
                    temp = new VWingShip(xForm.getTranslation(), mP2Color,1.0f);
                    break;
            }

            //now set all of the values(use mp1 color, mp2 color)
            temp.setXFormInfo(xForm);
            temp.setColor(mP2Color);
            temp.setVelocity(playerVel);
            temp.setNewType(type);

            // The new ship goes in at index 0 and becomes the selection; mSelectedShipIndex is
            // left as it was.
            mAIList.append(temp);
            mSelectedShip = temp;
            
            mAIList.getItem(0).setOpponentShip(mPlayer1);
            mPlayer1.setOpponentShip(mAIList.getItem(0));
        }
        //Resets elapsed time
        public void resetStopWatch()
        {
            // Reads the elapsed time and discards it; togglePause calls this when play resumes.
            mStopWatch.getSecondsElapsed();
        }
        
        /// <summary>
        /// Player 1's bar uses the value set in updateSimulation. The second bar shows the selected
        /// ship, so in one-player mode it tracks the targeted enemy and is skipped when no ship can
        /// be selected.
        /// </summary>
        public void drawHealth(int playerNum)
        {
            mDrawHelper.initializeModelTransform();
            mDrawHelper.getLod();
            if (playerNum == 1)
            {
                mP1HealthBar.draw(mDrawHelper);
            }
            else
            {
                if (mSelectedShip == null)
                    selectNextShip();
                    if (mSelectedShip != null)
                    {
                        mP2HealthBar.setHealth(mSelectedShip.getHealth());
                        mP2HealthBar.draw(mDrawHelper);
                    }
            }
        }

        public void setNumberPlayers(int players)
        {
            mNumPlayers = players;
        }
        
        public void setWrappedBounds(bool value)
        {
            mWrappedBounds = value;
        }
        
        public bool getWrappedBounds()
        {
            return mWrappedBounds;
        }
        
        public int getNumShipsDestroyed()
        {
            return mNumShipsDestroyed;
        }
        
        public int getNumBlasterFire()
        {
            return mNumBlastersFired;
        }
        
        public int getNumMissileFire()
        {
            return mNumMissilesFired;
        }

        public int getShipsLeft()
        {
            return mEnemiesLeft;
        }
        
        /// <summary>
        /// Spawns one wave at the system's starting locations, turns each ship toward player 1, and
        /// makes the first ship the target. It indexes mAIList from 0, so it expects an empty list
        /// and at least as many starting locations as ships.
        /// </summary>
        public void onePlayerUpLevel()
        {
            Vector3[] startingLocs = mSolar.getStartingLocations();
			
			//at most 4 ships are created
            int i = 0;
            for (; i < mNumberOfShipsToBuild && i < 4; i++)
            {
                addAIShip(startingLocs[i]);
                mAIList.getItem(i).towardTarget(mPlayer1.getXFormInfo().getTranslation());
            }

            // After the loop, i equals the number built: with mNumberOfShipsToBuild at 6, four
            // ships are built and 4 enemies are left.
            mEnemiesLeft = i;
            mSelectedShip = mAIList.getItem(0);
            mSelectedShipIndex = 0;
            mPlayer1.setOpponentShip(getTargetShip());
        }
        
        //Sound methods
        public void playSoundBooster()
        {
            // Each call plays the named cue from the sound bank loaded in the constructor.
            soundBank.PlayCue("Booster2");
        }

        public void playSoundBlaster()
        {
            soundBank.PlayCue("LazerGun");
        }

        public void playSoundMissile()
        {
            soundBank.PlayCue("Missile");
        }

        public void playSoundExplode()
        {
            soundBank.PlayCue("Explode");
        }

        public void playSoundShipHit()
        {
            soundBank.PlayCue("ShipHit");
        }
        //set the scrolling bounds
        public void setScrollingBounds(bool value)
        {
            mScrollingBounds = value;
        }


        //set the bounds of the game depending on the wall
        public void setWorldBounds(int type)
        {
            // Code 0 lets the view follow the player and keeps its current position. Code 2 resets
            // the view and turns on wrapping. Other codes change nothing.
            switch (type)
            {
                case 0://top
                    setWrappedBounds(false);
                    setScrollingBounds(true);
                    break;
                case 1://bottom
                    // The view takes the world's corners and stays a box of its own, so scrolling
                    // later moves the view and not the world bounds.
                    mGameViewBounds.setCorners(mWorldBounds.getMin(), mWorldBounds.getMax());
                    mXForm.toIdentity();
                    setScrollingBounds(false);
                    setWrappedBounds(false);                
                    break;
                case 2://sides
                    mGameViewBounds.setCorners(mWorldBounds.getMin(), mWorldBounds.getMax());
                    mXForm.toIdentity();
                    setScrollingBounds(false);
                    setWrappedBounds(true);        
                    break;
                default://nothing changes
                    break;
            }
        }

        /// <summary>
        /// Compares the caller's copies with the current values, writes back any that differ, and
        /// reports whether anything changed, so the display only refreshes on change.
        /// </summary>
        public bool shouldUpdatePlayerOne(ref int Lives, ref int Deaths, ref int Kills, ref int MissilesLeft)
        {
            bool update = false;
            if (Lives != mP1Lives)
            {
                Lives = mP1Lives;
                update = true;
            }

            if (Deaths != mP1Deaths)
            {
                Deaths = mP1Deaths;
                update = true;
            }

            if (Kills != mP1Kills)
            {
                Kills = mP1Kills;
                update = true;
            }

            if (MissilesLeft != mPlayer1.getMissileCount())
            {
                MissilesLeft = mPlayer1.getMissileCount();
                update = true;
            }

            return update;
        }

        public bool shouldUpdatePlayerTwo(ref int Lives, ref int Deaths, ref int Kills, ref int MissilesLeft)
        {
            bool update = false;
            // Outside two-player mode it reports no change and leaves the caller's values
            // untouched.
            if (mNumPlayers != 2)
                return update;
            if (Lives != mP2Lives)
            {
                Lives = mP2Lives;
                update = true;
            }

            if (Deaths != mP2Deaths)
            {
                Deaths = mP2Deaths;
                update = true;
            }

            if (Kills != mP2Kills)
            {
                Kills = mP2Kills;
                update = true;
            }

            // Player 2's missiles are read from the selected ship, which is the entry at index 0
            // in two-player mode.
            if (MissilesLeft != mSelectedShip.getMissileCount())
            {
                MissilesLeft = mSelectedShip.getMissileCount();
                update = true;
            }

            return update;
        }
        //based on level limits the amount of waves and sets the value of the sun stageness, for extension use
        public void setP1LevelValue(int level)
        {
            // The value is stored as is up to a ceiling of 100, with no lower bound.
            if (level > 100)
                mSunStageFactor = 100;
            else
                mSunStageFactor = level;
        }

        //only for 1 player, limits the number of ships for extension use
        public void setNumberAIShips(int ships)
        {
            // Capped at 4 to match onePlayerUpLevel; there is no lower bound.
            if (ships > 4)
                mNumberOfShipsToBuild = 4;
            else
                mNumberOfShipsToBuild = ships;
        }
        //allows things to look nice when the transition occurs
        public void AdvanceToNextLevel()
        {
            // Difficulty rises by 10 per level until it exceeds 80; after that each level adds a
            // wave instead. From 1 the steps are 11, 21 and so on up to 81, then waves. The system
            // type alternates, and one more ship per wave is added whenever the new system is a
            // SunnySystem, which is every second level.
            UWB_Utility.mEchoTextBox.Text = "Advanced to Next Level!";
            if (mSunStageFactor > 80) //if the level is at expert limit, award another hoard
                mNumberOfWaves++;
            else
                mSunStageFactor += 10; //otherwise up the level
            if (typeof(SunnySystem) == mSolar.GetType())
                mSolar = new RingSystem(mWorldBounds, mSunStageFactor);
            else
            {
                mSolar = new SunnySystem(mWorldBounds, mSunStageFactor);
                mNumberOfShipsToBuild++; //also award an increased number of hostiles next level
            }
           
            // One extra life is granted per level, and startGameplay keeps it because it does not
            // reset lives.
            mP1Lives++;
            startGameplay();
        }

        public bool isScroll()
        {
            return mScrollingBounds;
        }

        public UWB_BoundingBox getGameViewBound()
        {
            return mGameViewBounds;
        }

        public int getPlayer1Points()
        {
            return mPoints;
        }
        public int getNumberOfShips()
        {
            return mNumberOfShipsToBuild;
        }

        public int getLevelOfDifficulty()
        {
            return (int)mSunStageFactor;
        }

        public bool gameHasBegun()
        {
            return mGamePlayBegun;
        }

        /// <summary>
        /// The same flag also marks game over, so calling this after a game ends sets it back to
        /// true.
        /// </summary>
        public void togglePause()
        {
            if (mGamePlayBegun)
            {//turning on pause
                mGamePlayBegun = false;
                UWB_Utility.mEchoTextBox.Text = "Game Paused";
            }
            else
            {
                mGamePlayBegun = true;//turning pause off
                resetStopWatch();
                UWB_Utility.mEchoTextBox.Text = "Game Resumed";
            }
        }

    }
}
