/*
 * Draws the wolf sprite. Update takes a pose index from 0 to 3 and a matching texture, and the
 * pose picks the screen position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RuskieJajka
{
   class Wolf
   {
      Texture2D Texture;
      Vector2[] Position = new Vector2[4];
      int Status;

      public Wolf(Texture2D texture)
      {
         Texture = texture;

         // Poses 2 and 3 share one position.
         Position[0] = new Vector2(263, 214);
         Position[1] = new Vector2(258, 217);
         Position[2] = new Vector2(397, 215);
         Position[3] = new Vector2(397, 215);
      }

      public void Update (int status, Texture2D texture)
      {
         Status = status;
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
