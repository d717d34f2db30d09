/*
 * Tests egg and score rules one at a time, building eggs by reflection outside the game loop and
 * using the shared Game1 through Gra for score digits and egg spawning. Egg builds any egg type
 * through its four-argument constructor with null first and last arguments; Update calls the egg's
 * public Update with a default GameTime, null, the wolf's pose and true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace RuskieJajka.Tests
{
   // The rules the jobs rest on.
   public class RuleTests
   {
      static object Egg(Type type, int status, int interval)
      {
         return Activator.CreateInstance(type, null, status, interval, null);
      }

      static void Update(object egg, int wolfStatus)
      {
         egg.GetType().GetMethod("Update").Invoke(egg, new object[] { new GameTime(), null, wolfStatus, true });
      }

      [Theory]
      [InlineData(typeof(EggUpLeft), 0)]
      [InlineData(typeof(EggDownLeft), 1)]
      [InlineData(typeof(EggUpRight), 2)]
      [InlineData(typeof(EggDownRight), 3)]
      public void EggIsCaughtOnlyInItsOwnPoseAtStepFourElseRollsOnAndIsGoneAtTen(Type type, int pose)
      {
         for (int status = 0; status < 10; status++)
         {
            for (int wolfStatus = 0; wolfStatus < 4; wolfStatus++)
            {
               object egg = Egg(type, status, 100);
               Update(egg, wolfStatus);
               // With interval 100 one Update only decides the catch: the egg must vanish only at
               // status 4 with the matching pose.
               Assert.Equal(status != 4 || wolfStatus != pose, Gra.Get<bool>(egg, "isVisible"));
            }
         }

         // Interval 1 makes each Update advance one step; with the wolf in the next pose the egg
         // stays visible from 5 to 9 and vanishes on the tenth Update.
         object missed = Egg(type, 4, 1);
         for (int status = 5; status < 10; status++)
         {
            Update(missed, (pose + 1) % 4);
            Assert.Equal(status, Gra.Get<int>(missed, "Status"));
            Assert.True(Gra.Get<bool>(missed, "isVisible"));
         }
         Update(missed, (pose + 1) % 4);
         Assert.False(Gra.Get<bool>(missed, "isVisible"));
      }

      [Theory]
      [InlineData(9, "0009")]
      [InlineData(10, "0010")]
      [InlineData(100, "0100")]
      [InlineData(1000, "1000")]
      public void ScoreDigits(int score, string digits)
      {
         Gra.NewGame();
         Gra.Set("score", score);
         try
         {
            Gra.Call("UpdateScore");
         }
         finally
         {
            // score goes back to 0 in finally, so later tests start from 0 even if UpdateScore
            // throws.
            Gra.Set("score", 0);
         }

         Score[] scores = Gra.Get<Score[]>("scores");
         for (int key = 0; key < 4; key++)
         {
            // Each digit character picks the texture loaded from images/ plus that digit; e.g. 100
            // gives 0, 1, 0, 0.
            Assert.Same(Gra.Load<Texture2D>("images/" + digits[key]), Gra.Get<Texture2D>(scores[key], "Texture"));
         }
      }

      [Theory]
      [InlineData(10, 75, 35)]
      [InlineData(70, 20, 10)]
      public void NewEggsComeFasterAsTheCountGrows(int count, int gap, int interval)
      {
         Gra.NewGame();
         Gra.Set("count", count);

         // After gap frames the second egg must appear: 75 at count 10, 20 at count 70, with
         // Interval 35 and 10 in turn.
         Gra.Frames(gap - 1);
         Assert.Single(Eggs());
         Gra.Frames(1);
         Assert.Equal(2, Eggs().Count());
         Assert.Equal(interval, Gra.Get<int>(Eggs().Last(), "Interval"));
      }

      static IEnumerable<object> Eggs()
      {
         // All four chutes are searched, since the new egg may land on any of them.
         return new[] { "eggsUpLeft", "eggsDownLeft", "eggsUpRight", "eggsDownRight" }.SelectMany(name => Gra.Get<IList>(name).Cast<object>());
      }
   }
}
