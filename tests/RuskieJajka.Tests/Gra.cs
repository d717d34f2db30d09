/*
 * Runs one shared Game1 on a background thread that drains a queue of actions. Run queues an
 * action, creates the game with its TouchScreen on the first call, and blocks the caller until the
 * action ends, rethrowing any failure wrapped. Frames, Tap, Call and Load go through Run, while
 * Get and Set read and write fields by reflection on the caller's own thread. Game state carries
 * over from test to test, and the assembly attribute turns off parallel test runs.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RuskieJajka.Tests
{
   // One Game1, joined to the touch stand-in as Program joins it, for the whole run,
   // driven from one thread: MonoGame takes calls only from the thread that first used it.
   static class Gra
   {
      /// <summary>
      /// Set up when Gra is first used, so the worker thread exists before any Run call.
      /// </summary>
      static readonly BlockingCollection<Action> zadania = Start();
      static Game1 game;
      static TouchScreen touch;

      static BlockingCollection<Action> Start()
      {
         BlockingCollection<Action> kolejka = new BlockingCollection<Action>();
         // As a background thread it does not keep the test process alive; GetConsumingEnumerable
         // waits for each next action and runs them one at a time in the order added.
         new Thread(() => { foreach (Action zadanie in kolejka.GetConsumingEnumerable()) zadanie(); }) { IsBackground = true }.Start();
         return kolejka;
      }

      static void Create()
      {
         game = new Game1();
         touch = new TouchScreen(game);
         game.Components.Add(touch);
         // With the fixed time step off, RunOneFrame updates at once instead of waiting for the
         // target elapsed time.
         game.IsFixedTimeStep = false;
         // One frame lets the game initialise and load its content before the first action runs.
         game.RunOneFrame();
      }

      public static void Run(Action action)
      {
         Exception error = null;
         using (ManualResetEventSlim done = new ManualResetEventSlim())
         {
            zadania.Add(() =>
            {
               try
               {
                  if (game == null) Create();
                  action();
               }
               catch (Exception e) { error = e; }
               // Set comes after the catch, so the caller is released even when the action throws.
               done.Set();
            });
            done.Wait();
         }
         // Wrapping keeps the worker thread's exception, with its stack trace, as the inner
         // exception.
         if (error != null) throw new Exception("on the game's thread", error);
      }

      public static void Frames(int count)
      {
         Run(() => { for (int i = 0; i < count; i++) game.RunOneFrame(); });
      }

      public static void Tap(float x, float y)
      {
         Run(() =>
         {
            touch.Touch(TouchLocationState.Pressed, new Vector2(x, y));
            // A frame after the press and another after the release let the gesture recognition
            // see them as two separate events.
            game.RunOneFrame();
            touch.Touch(TouchLocationState.Released, new Vector2(x, y));
            game.RunOneFrame();
         });
      }

      public static void NewGame()
      {
         Tap(740, 40);
      }

      public static T Get<T>(object owner, string name)
      {
         // A name matching no field gives a null FieldInfo, so GetValue fails with a
         // NullReferenceException.
         return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
      }

      public static T Get<T>(string name)
      {
         return Get<T>(game, name);
      }

      public static void Set(string name, object value)
      {
         // Only non-public instance fields of Game1; value must fit the field's type, e.g. a boxed
         // int for score.
         typeof(Game1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game, value);
      }

      public static void Call(string name)
      {
         Run(() => typeof(Game1).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(game, null));
      }

      public static T Load<T>(string name)
      {
         T result = default(T);
         // result is assigned inside the queued action and read only after Run has waited for that
         // action.
         Run(() => result = game.Content.Load<T>(name));
         return result;
      }
   }
}
