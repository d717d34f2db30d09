/*
 * Moves one egg along a ten-slot path, stepping one slot every Interval calls to Update, and hides
 * it either when the wolf holds pose 1 while the egg sits in slot 4 or when it steps past slot 9.
 * Game1 supplies the texture on each Update and reads Status, isVisible and wasLiveAdded to score,
 * count misses and remove the egg.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace RuskieJajka
{
   class EggDownLeft
   {

      Texture2D Texture;
      /// <summary>
      /// Slots 0 to 4 form the rolling path, each with its own rotation in radians. Slots 5 to 9
      /// use angle 0 and get the textures at indices 1 to 5 of Game1's eggsLeft table.
      /// </summary>
      Vector2[] Position = new Vector2[10];
      float[] Angle = new float[10];

      int Interval;
      int WolfStatus;
      int timer;
      public int Status;

      public bool isVisible;
      public bool wasLiveAdded;

      SoundEffect EggSound;
      bool isMute;

      public EggDownLeft(Texture2D texture, int status, int interval, SoundEffect eggSound)
      {
         EggSound = eggSound;

         Position[0] = new Vector2(195, 259);
         Position[1] = new Vector2(210, 267);
         Position[2] = new Vector2(226, 275);
         Position[3] = new Vector2(240, 281);
         Position[4] = new Vector2(255, 289);
         Position[5] = new Vector2(252, 346);
         Position[6] = new Vector2(241, 319);
         Position[7] = new Vector2(221, 334);
         Position[8] = new Vector2(188, 336);
         Position[9] = new Vector2(162, 336);

         Angle[0] = 5.76f;
         Angle[1] = 0.96f;
         Angle[2] = 1.40f;
         Angle[3] = 6.11f;
         Angle[4] = 4.54f;
         Angle[5] = 0f;
         Angle[6] = 0f;
         Angle[7] = 0f;
         Angle[8] = 0f;
         Angle[9] = 0f;

         Status = status;
         Interval = interval;
         Texture = texture;
         timer = 0;
         isVisible = true;
         wasLiveAdded = false;

         isMute = false;
      }

      public void Update(GameTime gameTime, Texture2D texture, int wolfStatus, bool IsMute)
      {
         // This check runs before the timer, so an egg in slot 4 is caught on any update while
         // pose 1 is held, not only on a step.
         if (wolfStatus == 1 && Status == 4)
         {
            isVisible = false;
         }

         if (isVisible)
         {
            timer++;

            if (timer >= Interval && isVisible)
            {

               // Sounds only on the steps out of slots 0 to 3. isMute still holds the value from
               // the previous call, so a mute change takes effect one update late.
               if (Status < 4 && !isMute)
               {
                  EggSound.Play();
               }

               timer = 0;
               Status++;

               // With Interval 40, an egg uncaught from slot 0 reaches 10 and vanishes after 400
               // updates.
               if (Status >= 10)
               {
                  isVisible = false;
               }
               else
               {
                  isVisible = true;
               }
            }

            WolfStatus = wolfStatus;
            // The texture stored here was chosen by Game1 from Status before this step.
            Texture = texture;
            isMute = IsMute;
         }
      }

      public void Draw(SpriteBatch spriteBatch)
      {
         if (isVisible)
         {
            spriteBatch.Begin();
            spriteBatch.Draw(Texture, Position[Status], null, Color.White, Angle[Status], new Vector2(6.5f, 9), 1, SpriteEffects.None, 1);
            spriteBatch.End();
         }
      }

   }
}
