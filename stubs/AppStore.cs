// Stand-in for the app store: it answers unpaid and owns nothing; only a test may add to bought.
using System.Linq;

namespace Store
{
	public static class AppStore
	{
		public static readonly System.Collections.Generic.HashSet<string> bought = new ();

		public static bool Purchase (string productId)
		{
			System.Console.WriteLine ("[store] " + productId + (bought.Contains (productId) ? ": paid" : ": not paid"));
			return bought.Contains (productId);
		}

		public static string[] Restore (string[] productIds)
		{
			string[] owned = productIds.Where (bought.Contains).ToArray ();
			System.Console.WriteLine ("[store] owned: " + string.Join (", ", owned.DefaultIfEmpty ("nothing")));
			return owned;
		}
	}
}
