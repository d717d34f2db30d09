// Stand-in for Windows Phone's Microsoft.Phone.Tasks.MarketplaceDetailTask, which opened
// the game's page in the phone's store. There is no store here: Show() only says so.
using System;

namespace Microsoft.Phone.Tasks
{
   public class MarketplaceDetailTask
   {
      public void Show()
      {
         Console.WriteLine("The store page of RuskieJajka is shown.");
      }
   }
}
