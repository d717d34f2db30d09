/*
 * Draws one life icon per remaining life at fixed screen positions, with Status holding the index
 * of the last icon to draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace RuskieJajka
{
    class Lives
    {
        #region lives
        Texture2D Texture;
        int Status;
        Vector2[] Position = new Vector2[4];

        #endregion lives

        public Lives(Texture2D texture, int status)
        {
            Texture = texture;
            // Same conversion from a life count to a last index as in Update.
            Status = status - 1;

            Position[0] = new Vector2(437, 175);
            Position[1] = new Vector2(478, 175);
            Position[2] = new Vector2(519, 175);
        }
        public void Update(int lives)
        {
            // With 3 lives Status is 2 and icons 0 to 2 are drawn; with 0 lives Status is -1 and
            // the loop draws nothing.
            Status = lives - 1;
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            for (int i = 0; i <= Status; i++)
            {
                spriteBatch.Draw(Texture, Position[i], Color.White);
            }
            spriteBatch.End();
        }

        
    }
}
