// Stand-in for the phone's touch screen: the mouse is the finger. MonoGame's DesktopGL
// hands TouchPanel no touch, so each press and release of the left button goes to
// TouchPanel's internal AddEvent (MonoGame 3.8.3), whose gesture recognition makes the Tap.
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace RuskieJajka
{
   public class TouchScreen : GameComponent
   {
      static readonly MethodInfo addEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.NonPublic | BindingFlags.Static,
         null, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) }, null);

      ButtonState leftButton = ButtonState.Released;

      public TouchScreen(Game game) : base(game)
      {
      }

      public override void Update(GameTime gameTime)
      {
         MouseState mouse = Mouse.GetState();
         if (mouse.LeftButton != leftButton)
         {
            leftButton = mouse.LeftButton;
            Touch(leftButton == ButtonState.Pressed ? TouchLocationState.Pressed : TouchLocationState.Released, new Vector2(mouse.X, mouse.Y));
         }
      }

      public void Touch(TouchLocationState state, Vector2 position)
      {
         // Every press uses touch id 0, so only one finger is ever down.
         addEvent.Invoke(null, new object[] { 0, state, position });
      }
   }
}
