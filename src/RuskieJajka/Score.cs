/*
 * Draws one score digit. Status fixes which of four slots, 28 pixels apart, the digit occupies,
 * and Update swaps in a new digit texture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RuskieJajka
{
   class Score
   {
      Texture2D Texture;
      Vector2[] Position = new Vector2[4];
      /// <summary>
      /// Set only by the constructor. 0 is the thousands slot and 3 is the ones slot.
      /// </summary>
      int Status;

      public Score(Texture2D texture, int status)
      {
         Texture = texture;
         Status = status;

         Position[0] = new Vector2(441, 123);
         Position[1] = new Vector2(469, 123);
         Position[2] = new Vector2(497, 123);
         Position[3] = new Vector2(525, 123);
      }

      public void Update(Texture2D texture)
      {
         Texture = texture;
      }

      public void Draw(SpriteBatch spriteBatch)
      {
         spriteBatch.Begin();
         spriteBatch.Draw(Texture, Position[Status], Color.White);
         spriteBatch.End();
      }
   }
}
