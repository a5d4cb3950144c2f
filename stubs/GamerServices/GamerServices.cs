// Stand-in for XNA GamerServices (the sign-in and marketplace service), which no registry serves.
// Only the members Game1 calls. No gamer is ever signed in and the game is always unpaid: the
// marketplace cannot be opened, so a purchase fails as it does for a guest. Only a test's own
// call (the internal Guide.paidForTest) can make the game count as paid.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
	public static class Guide
	{
		internal static bool paidForTest;

		/// <summary>
		/// Kept for Game1's trial argument; the game is unpaid whatever it says.
		/// </summary>
		public static bool SimulateTrialMode { get; set; }

		public static bool IsTrialMode => !paidForTest;

		public static bool IsVisible => false;

		public static void ShowMarketplace(PlayerIndex player)
		{
		}
	}

	public class GamerPrivileges
	{
		public bool AllowPurchaseContent => false;
	}

	public class SignedInGamer
	{
		public string Gamertag { get; }
		public PlayerIndex PlayerIndex { get; }
		public GamerPrivileges Privileges { get; } = new GamerPrivileges();
	}

	public class SignedInGamerCollection : IEnumerable<SignedInGamer>
	{
		private readonly List<SignedInGamer> gamers = new List<SignedInGamer>();

		public SignedInGamer this[PlayerIndex index] => gamers.Find(gamer => gamer.PlayerIndex == index);

		public IEnumerator<SignedInGamer> GetEnumerator() => gamers.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public abstract class Gamer
	{
		public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
	}

	public class GamerServicesComponent : GameComponent
	{
		public GamerServicesComponent(Game game) : base(game)
		{
		}
	}
}
