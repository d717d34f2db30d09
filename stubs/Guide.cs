// Stand-in for the phone store's licence, Microsoft.Xna.Framework.GamerServices.Guide,
// which MonoGame does not have. This game is not bought here: it always answers trial.
namespace Microsoft.Xna.Framework.GamerServices
{
   public static class Guide
   {
      public static bool IsTrialMode
      {
         get { return true; }
      }
   }
}
