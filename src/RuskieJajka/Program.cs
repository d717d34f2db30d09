/*
 * Runs Game1 with a TouchScreen component added and the mouse pointer shown.
 */
namespace RuskieJajka
{
   static class Program
   {
      static void Main(string[] args)
      {
         using (Game1 game = new Game1())
         {
            game.Components.Add(new TouchScreen(game));
            game.IsMouseVisible = true;
            game.Run();
         }
      }
   }
}
