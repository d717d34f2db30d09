/*
 * Drives one egg along a second ten-slot path with its own positions and angles. Every Interval
 * updates it moves up one slot, and it hides when the wolf is in pose 3 while the egg is in slot
 * 4, or when Status reaches 10. Game1 owns the egg's list entry and uses the exposed flags to
 * award a point, record a miss once, or drop the egg.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace RuskieJajka
{
   class EggDownRight
   {
      Texture2D Texture;
      /// <summary>
      /// Indices 0 to 4 are where the egg rolls and carries a tilt. Indices 5 to 9 are unrotated
      /// and show Game1's eggsRight textures 1 to 5.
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

      public EggDownRight(Texture2D texture, int status, int interval, SoundEffect eggSound)
      {
         EggSound = eggSound;

         Position[0] = new Vector2(602, 257);
         Position[1] = new Vector2(586, 266);
         Position[2] = new Vector2(570, 273);
         Position[3] = new Vector2(556, 279);
         Position[4] = new Vector2(539, 288);
         Position[5] = new Vector2(478, 350);
         Position[6] = new Vector2(540, 323);
         Position[7] = new Vector2(571, 333);
         Position[8] = new Vector2(604, 335);
         Position[9] = new Vector2(634, 336);

         Angle[0] = 0.52f;
         Angle[1] = 5.32f;
         Angle[2] = 4.88f;
         Angle[3] = 0.17f;
         Angle[4] = 1.74f;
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
         // A slot-4 egg is taken the moment pose 3 appears, even midway through its interval.
         if (wolfStatus == 3 && Status == 4)
         {
            isVisible = false;
         }

         if (isVisible)
         {
            timer++;

            if (timer >= Interval && isVisible)
            {

               // Only the four rolling steps make a sound. The mute flag used here is the one
               // saved by the prior Update.
               if (Status < 4 && !isMute)
               {
                  EggSound.Play();
               }

               timer = 0;
               Status++;

               // Hiding at 10 keeps Status inside the ten-entry arrays for Draw.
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
            Texture = texture;
            isMute = IsMute;
         }
      }

      public void Draw(SpriteBatch spriteBatch)
      {
         if (isVisible)
         {
            spriteBatch.Begin();
            // Rotation turns the sprite about the pixel (6.5, 9) of the texture. Layer depth has
            // no effect across batches, because each egg ends its own batch.
            spriteBatch.Draw(Texture, Position[Status], null, Color.White, Angle[Status], new Vector2(6.5f, 9), 1, SpriteEffects.None, 1);
            spriteBatch.End();
         }
      }

   }
}
