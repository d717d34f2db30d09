/*
 * Runs a third egg track: Update counts calls and moves Status up one slot per Interval, hiding
 * the egg when the wolf pose is 2 at slot 4 or when it passes slot 9. The game reads Status to
 * pick textures, reads isVisible to award a point or remove the egg, and uses wasLiveAdded to
 * count a miss once. Slots 5 to 9 share their coordinates with EggDownRight.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace RuskieJajka
{
   class EggUpRight
   {

      Texture2D Texture;
      /// <summary>
      /// Status indexes this array and Angle directly, so both arrays must stay ten long.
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

      public EggUpRight(Texture2D texture, int status, int interval, SoundEffect eggSound)
      {
         EggSound = eggSound;

         Position[0] = new Vector2(599, 202);
         Position[1] = new Vector2(583, 209);
         Position[2] = new Vector2(570, 214);
         Position[3] = new Vector2(553, 222);
         Position[4] = new Vector2(538, 237);
         Position[5] = new Vector2(478, 350);
         Position[6] = new Vector2(540, 323);
         Position[7] = new Vector2(571, 333);
         Position[8] = new Vector2(604, 335);
         Position[9] = new Vector2(634, 336);

         Angle[0] = -38.72f;
         Angle[1] = 5.15f;
         Angle[2] = 0.35f;
         Angle[3] = 1.74f;
         Angle[4] = 1.22f;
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
         // The pose test comes first, so catching needs no timer tick.
         if (wolfStatus == 2 && Status == 4)
         {
            isVisible = false;
         }

         if (isVisible)
         {
            timer++;

            if (timer >= Interval && isVisible)
            {
               // Because isMute is refreshed only at the end of this method, the first step after
               // muting can still sound.
               if (Status < 4 && !isMute)
               {
                  EggSound.Play();
               }

               timer = 0;
               // An uncaught egg takes 10 × Interval updates to leave the path. With Interval 20,
               // that is 200 updates.
               Status++;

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
            // Stored after the step, so on the update that moves slot 4 to 5 the rolling texture
            // is still shown.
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
