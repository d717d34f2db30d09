/*
 * Runs the catch-the-eggs game loop: taps move the wolf among four poses or press start, pause and
 * mute buttons. A spawn timer adds eggs to one of four chutes at random, and the gaps and per-egg
 * intervals shrink as more eggs spawn. Each update moves every egg, turns a catch into a point and
 * a miss into a life lost, and ends the game after three misses. Draw layers the background, the
 * lives indicator, the wolf, the eggs and the score digits. All timers count update calls, not
 * elapsed time.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Phone.Tasks;

namespace RuskieJajka
{
   public class Game1 : Microsoft.Xna.Framework.Game
   {
      GraphicsDeviceManager graphics;
      SpriteBatch spriteBatch;

      bool isGameStarted;
      bool isPaused;

      bool isMute;

      bool isTrial;

      Wolf wolf;
      string[] wolfs = new string[4];
      int wolfStatus;

      Texture2D backgroundTexture;

      Vector2[] buttonDownNav = new Vector2[4];
      float buttonDownRadius;

      int timer;
      int myrand;

      Random random = new Random();

      List<EggUpLeft> eggsUpLeft;
      List<EggDownLeft> eggsDownLeft;
      List<EggUpRight> eggsUpRight;
      List<EggDownRight> eggsDownRight;

      Score[] scores = new Score[4];
      string[] numbers = new string[11];

      Lives live;

      int score;
      int lives;
      int lp;
      int count;
      int interval;

      string[] eggsLeft = new string[6];
      string[] eggsRight = new string[6];

      SoundEffect addSound;
      SoundEffect koniecSound;
      SoundEffect rozbicieSound;

      public Game1()
      {
         graphics = new GraphicsDeviceManager(this);
         Content.RootDirectory = "Content";
         // 333333 ticks is about 33.3 ms, so about 30 updates per second. An 85-update spawn gap
         // is therefore roughly 2.8 seconds.
         TargetElapsedTime = System.TimeSpan.FromTicks(333333);
         InactiveSleepTime = TimeSpan.FromSeconds(1);
      }

      protected override void Initialize()
      {
         TouchPanel.EnabledGestures = GestureType.Tap;

         isGameStarted = false;
         // Until the start button is tapped, Update only handles taps.
         isPaused = true;

         isMute = false;

         // In trial mode, taps are ignored and the game stops once score reaches 25.
         isTrial = Guide.IsTrialMode;  

         wolfStatus = 0;

         // Centres of the four round wolf buttons. The index tapped becomes wolfStatus, which
         // selects the wolf texture and the chute where a catch counts.
         buttonDownNav[0] = new Vector2(70, 274);
         buttonDownNav[1] = new Vector2(70, 420);
         buttonDownNav[2] = new Vector2(729, 278);
         buttonDownNav[3] = new Vector2(729, 418);
         buttonDownRadius = 50;

         // Indexed by the lp value from UpdateJajek: 0 is the rolling egg, and 1 to 5 match egg
         // slots 5 to 9.
         eggsLeft[0] = "images/egg";
         eggsLeft[1] = "images/broken";
         eggsLeft[2] = "images/kurczak1";
         eggsLeft[3] = "images/kurczak2";
         eggsLeft[4] = "images/kurczak3";
         eggsLeft[5] = "images/kurczak4";

         eggsRight[0] = "images/egg";
         eggsRight[1] = "images/brokenr";
         eggsRight[2] = "images/kurczak1r";
         eggsRight[3] = "images/kurczak2r";
         eggsRight[4] = "images/kurczak3r";
         eggsRight[5] = "images/kurczak4r";

         eggsUpLeft = new List<EggUpLeft>();
         eggsDownLeft = new List<EggDownLeft>();
         eggsUpRight = new List<EggUpRight>();
         eggsDownRight = new List<EggDownRight>();     

         // The index must match the pose each egg class checks: 1 for EggDownLeft, 2 for
         // EggUpRight and 3 for EggDownRight.
         wolfs[0] = "images/wilkupleft";
         wolfs[2] = "images/wilkupright";
         wolfs[1] = "images/wilkdownleft";
         wolfs[3] = "images/wilkdownright";

         wolf = new Wolf(Content.Load<Texture2D>(wolfs[wolfStatus]));

         numbers[0] = "images/0";
         numbers[1] = "images/1";
         numbers[2] = "images/2";
         numbers[3] = "images/3";
         numbers[4] = "images/4";
         numbers[5] = "images/5";
         numbers[6] = "images/6";
         numbers[7] = "images/7";
         numbers[8] = "images/8";
         numbers[9] = "images/9";

         // One sprite per digit, thousands at index 0 to ones at index 3. All four start on the
         // "0" texture.
         scores[0] = new Score(Content.Load<Texture2D>(numbers[0]), 0);
         scores[1] = new Score(Content.Load<Texture2D>(numbers[0]), 1);
         scores[2] = new Score(Content.Load<Texture2D>(numbers[0]), 2);
         scores[3] = new Score(Content.Load<Texture2D>(numbers[0]), 3);     

         live = new Lives(Content.Load<Texture2D>("images/zycie"), 0);

         addSound = Content.Load<SoundEffect>("sounds/add");
         koniecSound = Content.Load<SoundEffect>("sounds/koniec");
         rozbicieSound = Content.Load<SoundEffect>("sounds/rozbicie");

         base.Initialize();
      }

      protected override void LoadContent()
      {
         spriteBatch = new SpriteBatch(GraphicsDevice);
         backgroundTexture = Content.Load<Texture2D>("images/bg");
      }

      protected override void UnloadContent()
      {

      }

      /// <summary>
      /// Compares squared distance with squared radius, so no square root is needed. Button
      /// (70,274) and tap (100,300): 30² + 26² = 1576 ≤ 2500, a hit.
      /// </summary>
      private bool DoesTapRoundButton(Vector2 ButtonNav, Vector2 TapNav, float Radius)
      {
         float distX = Math.Abs(ButtonNav.X - TapNav.X);
         float distY = Math.Abs(ButtonNav.Y - TapNav.Y);

         if (Radius * Radius >= distX * distX + distY * distY)
         {
            return true;
         }
         else
         {
            return false;
         }
      }

      private void obslugaDotyku()
      {
         // Consumes one gesture per call and ignores any that is not a tap.
         GestureSample gestureSample = TouchPanel.ReadGesture();
         if (gestureSample.GestureType == GestureType.Tap)
         {
            if (!isTrial || (isTrial && score < 25))
            {
               if (isGameStarted && !isPaused)
               {
                  // Setting key to 4 ends the loop at the first button hit.
                  for (int key = 0; key < 4; key++)
                  {
                     if (DoesTapRoundButton(buttonDownNav[key], gestureSample.Position, buttonDownRadius))
                     {
                        wolfStatus = key;
                        key = 4;
                     }
                  }
               }

               // The right-hand column holds three buttons stacked by Y. The start button restarts
               // even in the middle of a game.
               if ((gestureSample.Position.X >= 704 && gestureSample.Position.X <= 783))
               {
                  if (gestureSample.Position.Y >= 10 && gestureSample.Position.Y <= 65)
                  {
                     isGameStarted = true;
                     isPaused = false;

                     // Restart discards every egg, then seeds one up-left egg with a fixed
                     // interval of 50. Because count is zeroed, the next spawn comes 85 updates
                     // later.
                     eggsDownLeft.Clear();
                     eggsDownRight.Clear();
                     eggsUpLeft.Clear();
                     eggsUpRight.Clear();

                     eggsUpLeft.Add(new EggUpLeft(Content.Load<Texture2D>(eggsLeft[0]), 0, 50, Content.Load<SoundEffect>("sounds/eggul")));

                     score = 0;
                     scores[0] = new Score(Content.Load<Texture2D>(numbers[0]), 0);
                     scores[1] = new Score(Content.Load<Texture2D>(numbers[0]), 1);
                     scores[2] = new Score(Content.Load<Texture2D>(numbers[0]), 2);
                     scores[3] = new Score(Content.Load<Texture2D>(numbers[0]), 3);

                     lives = 0;
                     live = new Lives(Content.Load<Texture2D>("images/zycie"), 0);

                     timer = 0;
                     count = 0;

                  }
                  else if (gestureSample.Position.Y >= 77 && gestureSample.Position.Y <= 123)
                  {
                     // Pause can be toggled before a game starts, but it only matters once Update
                     // enters the running branch.
                     isPaused = isPaused ? false : true;
                  }
                  else if (gestureSample.Position.Y >= 132 && gestureSample.Position.Y <= 182)
                  {
                     isMute = isMute ? false : true;
                  }
               }
            }
         }
      }

      /// <summary>
      /// lives counts misses upward, and Update ends the game when it reaches 3.
      /// </summary>
      private void addLive()
      {
         lives++;
         if (!isMute)
         {
            rozbicieSound.Play();
         }
      }

      private void UpdateScore()
      {

         // Score 347 sets index 3 to 7, index 2 to (347 % 100) / 10 = 4 and index 1 to 3. Higher
         // digits are set only once the score passes 9, 99 or 999, and otherwise keep the "0" from
         // the reset.
         scores[3].Update(Content.Load<Texture2D>(numbers[score % 10]));
         if (score > 9)
         {
            scores[2].Update(Content.Load<Texture2D>(numbers[(score % 100) / 10]));
            if (score > 99)
            {
               scores[1].Update(Content.Load<Texture2D>(numbers[(score % 1000) / 100]));
               if (score > 999)
               {
                  scores[0].Update(Content.Load<Texture2D>(numbers[score / 1000]));
               }
            }
         }
      }

      private void addToScore()
      {
         score++;
         if (!isMute)
         {
            addSound.Play();
         }
         UpdateScore();
         // Stops the game and opens the Marketplace details page at the 25-point trial limit.
         if (score >= 25 && isTrial)
         {
            isGameStarted = false;
            MarketplaceDetailTask marketplaceDetailTask = new MarketplaceDetailTask();
            marketplaceDetailTask.Show();
         }
      }

      private void UpdateJajek(GameTime gameTime)
      {
         foreach (EggUpLeft eggUpLeft in eggsUpLeft)
         {
            // lp is taken from Status before the step: Status 0 to 4 gives 0, and Status 7 gives
            // 3. lp is a field reused by Update as the spawn gap.
            lp = (eggUpLeft.Status <= 4) ? 0 : eggUpLeft.Status - 4;
            eggUpLeft.Update(gameTime, Content.Load<Texture2D>(eggsLeft[lp]), wolfStatus, isMute);
            // Status stays 5 for a whole interval, so wasLiveAdded makes the miss count once.
            if (eggUpLeft.Status == 5 && !eggUpLeft.wasLiveAdded)
            {
               eggUpLeft.wasLiveAdded = true;
               addLive();
            }

            if (!eggUpLeft.isVisible)
            {
               // lp 0 means the egg was at slot 4 or lower before this update, and such an egg
               // only vanishes by being caught. An egg leaving after slot 9 has lp 5 and adds no
               // point.
               if (lp == 0)
               {
                  addToScore();
               }
               // Removing an item breaks the foreach enumerator, hence the break. Eggs after the
               // removed one in this list are not updated on this frame.
               eggsUpLeft.Remove(eggUpLeft);
               break;
            }
         }

         foreach (EggDownLeft eggDownLeft in eggsDownLeft)
         {
            lp = (eggDownLeft.Status <= 4) ? 0 : eggDownLeft.Status - 4;
            eggDownLeft.Update(gameTime, Content.Load<Texture2D>(eggsLeft[lp]), wolfStatus, isMute);
            if (eggDownLeft.Status == 5 && !eggDownLeft.wasLiveAdded)
            {
               eggDownLeft.wasLiveAdded = true;
               addLive();
            }

            if (!eggDownLeft.isVisible)
            {
               if (lp == 0)
               {
                  addToScore();
               }
               eggsDownLeft.Remove(eggDownLeft);
               break;
            }
         }

         foreach (EggUpRight eggUpRight in eggsUpRight)
         {
            lp = (eggUpRight.Status <= 4) ? 0 : eggUpRight.Status - 4;
            eggUpRight.Update(gameTime, Content.Load<Texture2D>(eggsRight[lp]), wolfStatus, isMute);
            if (eggUpRight.Status == 5 && !eggUpRight.wasLiveAdded)
            {
               eggUpRight.wasLiveAdded = true;
               addLive();
            }

            if (!eggUpRight.isVisible)
            {
               if (lp == 0)
               {
                  addToScore();
               }
               eggsUpRight.Remove(eggUpRight);
               break;
            }
         }

         foreach (EggDownRight eggDownRight in eggsDownRight)
         {
            lp = (eggDownRight.Status <= 4) ? 0 : eggDownRight.Status - 4;
            eggDownRight.Update(gameTime, Content.Load<Texture2D>(eggsRight[lp]), wolfStatus, isMute);
            if (eggDownRight.Status == 5 && !eggDownRight.wasLiveAdded)
            {
               eggDownRight.wasLiveAdded = true;
               addLive();
            }

            if (!eggDownRight.isVisible)
            {
               if (lp == 0)
               {
                  addToScore();
               }
               eggsDownRight.Remove(eggDownRight);
               break;
            }
         }
      }

      private void DodajKolejneJajko()
      {

         // count drives both the per-egg step interval and Update's spawn gap, and both stop
         // shrinking after 60 spawns.
         count += 1;
         timer = 0;
         if (count > 60)
         {
            interval = 10;
         }
         else
         {
            // Integer division: count 1 gives 40, count 21 gives 30, and count 60 gives 10.
            interval = 40 - count/2;
         }

         // Next(4) returns 0 to 3, so each chute has an equal chance.
         myrand = random.Next(4);
         if (myrand == 0)
         {
            eggsUpLeft.Add(new EggUpLeft(Content.Load<Texture2D>(eggsLeft[0]), 0, interval, Content.Load<SoundEffect>("sounds/eggul")));
         }
         else if (myrand == 1)
         {
            eggsDownLeft.Add(new EggDownLeft(Content.Load<Texture2D>(eggsLeft[0]), 0, interval, Content.Load<SoundEffect>("sounds/eggdl")));
         }
         else if (myrand == 2)
         {
            eggsUpRight.Add(new EggUpRight(Content.Load<Texture2D>(eggsRight[0]), 0, interval, Content.Load<SoundEffect>("sounds/eggur")));
         }
         else if (myrand == 3)
         {
            eggsDownRight.Add(new EggDownRight(Content.Load<Texture2D>(eggsRight[0]), 0, interval, Content.Load<SoundEffect>("sounds/eggdr")));
         }
      }

      protected override void Update(GameTime gameTime)
      {
         // The Back button exits the game at once.
         if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
            this.Exit();

         if (!isGameStarted)
         {
            // Drains every queued gesture while no game is running.
            while (TouchPanel.IsGestureAvailable)
            {
               obslugaDotyku();
            }
         }
         else
         {
            if (!isPaused)
            {
               timer++;
               // The spawn gap falls from 85 updates at count 0 to 25 at count 60, then stays at
               // 20.
               if(count > 60)
               {
                  lp = 20;
               }
               else
               {
                  lp = 85 - count;
               }

               // DodajKolejneJajko resets timer, so the gap restarts after each spawn.
               if (timer >= lp)
               {
                  DodajKolejneJajko();
               }

               UpdateJajek(gameTime);
            }

            // Lives and the wolf still update while paused. Only spawning and egg movement freeze.
            live.Update(lives);
            if (lives == 3)
            {
               // Clearing isGameStarted keeps this branch from running again, so the end sound
               // plays once.
               isGameStarted = false;
               if (!isMute)
               {
                  koniecSound.Play();
               }
            }

            // ContentManager caches assets by name, so loading every update returns the already
            // loaded texture.
            wolf.Update(wolfStatus, Content.Load<Texture2D>(wolfs[wolfStatus]));
         }

         if (TouchPanel.IsGestureAvailable)
         {
            // While a game runs, one gesture is handled per update and the rest wait in the queue.
            obslugaDotyku();
         }

         base.Update(gameTime);
      }

      private void DrawScore(SpriteBatch spriteBatch)
      {
         for (int key = 0; key < 4; key++)
         {
            scores[key].Draw(spriteBatch);
         }
      }

      private void DrawBackGround(SpriteBatch spriteBatch)
      {
         spriteBatch.Begin();
         spriteBatch.Draw(backgroundTexture, new Vector2(0, 0), Color.White);
         spriteBatch.End();
      }

      private void DrawEggs(SpriteBatch spriteBatch)
      {
         foreach (EggDownLeft eggDownLeft in eggsDownLeft)
         {
            eggDownLeft.Draw(spriteBatch);
         }

         foreach (EggUpLeft eggUpLeft in eggsUpLeft)
         {
            eggUpLeft.Draw(spriteBatch);
         }

         foreach (EggDownRight eggDownRight in eggsDownRight)
         {
            eggDownRight.Draw(spriteBatch);
         }

         foreach (EggUpRight eggUpRight in eggsUpRight)
         {
            eggUpRight.Draw(spriteBatch);
         }
      }

      protected override void Draw(GameTime gameTime)
      {
         // Each helper opens its own sprite batch, so later calls draw over earlier ones in this
         // order.
         GraphicsDevice.Clear(Color.CornflowerBlue);

         DrawBackGround(spriteBatch);
         live.Draw(spriteBatch);
         wolf.Draw(spriteBatch);
         DrawEggs(spriteBatch);
         DrawScore(spriteBatch);

         base.Draw(gameTime);
      }
   }
}
