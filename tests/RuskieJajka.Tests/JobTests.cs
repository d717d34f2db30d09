/*
 * Checks Game1 end to end by tapping screen points and running frames through Gra, then reading
 * the game's private fields. All tests share one game, so most begin with a new-game tap, and a
 * test that changes score sets it back in finally. PlayUntil is the only wait: it runs single
 * frames until a condition holds or 2000 frames pass, after which the asserts that follow fail
 * rather than hang.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace RuskieJajka.Tests
{
   // One test a job, played with taps through the touch stand-in.
   public class JobTests
   {
      /// <summary>
      /// Read from the field on each use, so after a new game it gives whatever list the field then
      /// holds.
      /// </summary>
      static List<EggUpLeft> EggsUpLeft
      {
         get { return Gra.Get<List<EggUpLeft>>("eggsUpLeft"); }
      }

      static void PlayUntil(Func<bool> done)
      {
         for (int frame = 0; frame < 2000 && !done(); frame++)
         {
            Gra.Frames(1);
         }
      }

      [Fact]
      public void NewGameStartsWithOneEggOnTheUpperLeftChute()
      {
         Gra.NewGame();

         Assert.True(Gra.Get<bool>("isGameStarted"));
         Assert.False(Gra.Get<bool>("isPaused"));
         Assert.Equal(0, Gra.Get<int>("score"));
         // lives counts misses upward, as the miss tests show, so a fresh game starts it at 0.
         Assert.Equal(0, Gra.Get<int>("lives"));
         Assert.Single(EggsUpLeft);
         Assert.Empty(Gra.Get<List<EggDownLeft>>("eggsDownLeft"));
         Assert.Empty(Gra.Get<List<EggUpRight>>("eggsUpRight"));
         Assert.Empty(Gra.Get<List<EggDownRight>>("eggsDownRight"));
      }

      [Fact]
      public void PauseHoldsTheEggsAndASecondTapLetsThemRoll()
      {
         Gra.NewGame();
         EggUpLeft egg = EggsUpLeft[0];

         // (740, 100) is the pause tap; over 120 paused frames the first egg must stay at Status
         // 0.
         Gra.Tap(740, 100);
         Gra.Frames(120);
         Assert.True(Gra.Get<bool>("isPaused"));
         Assert.Equal(0, egg.Status);

         Gra.Tap(740, 100);
         Gra.Frames(120);
         Assert.True(egg.Status > 0);
      }

      [Fact]
      public void SoundTapMutesAndUnmutes()
      {
         Gra.Tap(740, 150);
         Assert.True(Gra.Get<bool>("isMute"));
         Gra.Tap(740, 150);
         Assert.False(Gra.Get<bool>("isMute"));
      }

      [Fact]
      public void RoundButtonsMoveTheWolfButNotWhilePaused()
      {
         Gra.NewGame();
         // One point per round button; tapping index key must set wolfStatus to key: 0 upper left,
         // 1 lower left, 2 upper right, 3 lower right.
         float[,] buttons = { { 70, 274 }, { 70, 420 }, { 729, 278 }, { 729, 418 } };
         for (int key = 0; key < 4; key++)
         {
            Gra.Tap(buttons[key, 0], buttons[key, 1]);
            Assert.Equal(key, Gra.Get<int>("wolfStatus"));
         }

         // After the loop wolfStatus is 3; while paused, the tap on button 0 must leave it at 3.
         Gra.Tap(740, 100);
         Gra.Tap(70, 274);
         Assert.Equal(3, Gra.Get<int>("wolfStatus"));
      }

      [Fact]
      public void CaughtEggRaisesTheScoreDigits()
      {
         Gra.NewGame();
         // Pose 0 faces the upper-left chute, so the first egg is caught when it reaches the catch
         // step.
         Gra.Tap(70, 274);
         EggUpLeft egg = EggsUpLeft[0];

         PlayUntil(() => !EggsUpLeft.Contains(egg));

         Assert.Equal(1, Gra.Get<int>("score"));
         Assert.Equal(0, Gra.Get<int>("lives"));
         // scores holds four digit sprites, most significant first, so index 3 is the units digit,
         // which must show images/1 for a score of 1.
         Score last = Gra.Get<Score[]>("scores")[3];
         Assert.Same(Gra.Load<Texture2D>("images/1"), Gra.Get<Texture2D>(last, "Texture"));
      }

      [Fact]
      public void MissedEggBreaksAndCostsALife()
      {
         Gra.NewGame();
         // Pose 3 faces the lower-right chute, so the upper-left egg is missed and rolls on.
         Gra.Tap(729, 418);
         EggUpLeft egg = EggsUpLeft[0];

         PlayUntil(() => egg.Status >= 5);

         // PlayUntil stops as soon as Status reaches 5, one step past the catch step, when the
         // miss is counted.
         Assert.Equal(5, egg.Status);
         Assert.Equal(1, Gra.Get<int>("lives"));
      }

      [Fact]
      public void ThirdMissEndsTheGame()
      {
         Gra.NewGame();
         Gra.Tap(729, 418);

         // With the wolf turned away every egg is missed, and the game must stop after the third
         // miss.
         PlayUntil(() => !Gra.Get<bool>("isGameStarted"));

         Assert.Equal(3, Gra.Get<int>("lives"));
         // Once the game is over, timer must not change over the next 100 frames.
         int timer = Gra.Get<int>("timer");
         Gra.Frames(100);
         Assert.Equal(timer, Gra.Get<int>("timer"));
      }

      [Fact]
      public void TrialStopsAtTheTwentyFifthPointAndShowsTheStorePage()
      {
         Gra.NewGame();
         Gra.Tap(70, 274);
         EggUpLeft egg = EggsUpLeft[0];
         // From 24, the caught egg brings score to 25, where the trial round must end.
         Gra.Set("score", 24);
         StringWriter output = new StringWriter();
         TextWriter console = Console.Out;
         // MarketplaceDetailTask.Show writes to the console, so Console.Out is swapped for a
         // StringWriter to capture that line.
         Console.SetOut(output);
         try
         {
            PlayUntil(() => !EggsUpLeft.Contains(egg));

            Assert.Equal(25, Gra.Get<int>("score"));
            Assert.False(Gra.Get<bool>("isGameStarted"));
            Assert.Contains("store page", output.ToString());

            // After the trial ends, neither the new-game tap nor the sound tap may take effect:
            // the game stays stopped and isMute keeps its value.
            bool isMute = Gra.Get<bool>("isMute");
            Gra.NewGame();
            Gra.Tap(740, 150);
            Assert.False(Gra.Get<bool>("isGameStarted"));
            Assert.Equal(isMute, Gra.Get<bool>("isMute"));
         }
         finally
         {
            // Restored in finally so that the console and the shared game's score are set back
            // even when an assert fails.
            Console.SetOut(console);
            Gra.Set("score", 0);
         }
      }
   }
}
