/*
 * Moves one egg along a fixed ten-step path, advancing a step every Interval calls to Update and
 * drawing it at that step's position and rotation. Status is both the step counter and the index
 * into Position and Angle. The egg is hidden when it runs past the last step, or when it sits at
 * step 4 while the caller passes a wolf status of 0. A sound plays on each advance out of steps 0
 * to 3 unless muted.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace RuskieJajka
{
    class EggUpLeft
    {   

        #region fields
        Texture2D Texture;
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
        #endregion fields

        public EggUpLeft(Texture2D texture, int status, int interval, SoundEffect eggSound)
        {
            
            //dźwięk
            EggSound = eggSound;

            //położenie
            Position[0] = new Vector2(197, 203);
            Position[1] = new Vector2(213, 210);
            Position[2] = new Vector2(226, 215);
            Position[3] = new Vector2(243, 223);
            Position[4] = new Vector2(258, 238);
            Position[5] = new Vector2(252, 346);
            Position[6] = new Vector2(241, 319);
            Position[7] = new Vector2(221, 334);
            Position[8] = new Vector2(188, 336);
            Position[9] = new Vector2(162, 336);

            //kąt
            Angle[0] = 45;
            Angle[1] = 1.13F;
            Angle[2] = 5.93F;
            Angle[3] = 4.54F;
            Angle[4] = 5.06F;
            Angle[5] = 0F;
            Angle[6] = 0F;
            Angle[7] = 0F;
            Angle[8] = 0F;
            Angle[9] = 0F;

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
            
            // At step 4 a wolf status of 0 hides the egg, and because this check runs first, the
            // egg is not advanced in that same call.
            if(wolfStatus == 0 && Status == 4)
            {
                isVisible = false;

            }

            if (isVisible == true)
            {
                // timer counts Update calls, not elapsed time: with Interval 30 the egg moves one
                // step every 30 calls.
                timer++;

                if(timer >= Interval && isVisible == true)
                {
                    if (Status < 4 && !isMute)
                    {
                        EggSound.Play();
                    }
                    timer = 0;
                    Status++;
                    
                    // Status 10 would be past the end of Position and Angle, so the egg is hidden
                    // there and Draw never uses that index.
                    if(Status < 10)
                    {
                        isVisible = true;
                    }
                    else
                    {
                        isVisible = false;
                    }
                }
                WolfStatus = wolfStatus;
                Texture = texture;
                
                // The mute flag is stored after the sound check, so a change in IsMute first
                // affects the sound on the next step.
                isMute = IsMute;
            }
            
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (isVisible == true)
            {
                spriteBatch.Begin();
                // The origin (6.5, 9) is the pivot inside the texture that the egg rotates about,
                // and Angle is taken in radians, as SpriteBatch expects.
                spriteBatch.Draw(Texture, Position[Status], null, Color.White, Angle[Status], new Vector2(6.5F,9), 1, SpriteEffects.None, 1);
                spriteBatch.End();
            }
            

        }
    }
}
