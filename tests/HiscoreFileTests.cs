/*
 * Round-trips a hiscore list through ResourcesImpl. One instance saves two entries under a file
 * name, and a fresh instance loads them into an empty list, so the asserted values can only come
 * from storage.
 */
using com.alrania.engine.util;
using GameEngine2D.AdapterImpls;
using Xunit;

namespace GameEngine2D.Tests
{
	public class HiscoreFileTests
	{
		[Fact]
		public void SavedHiscoresLoadBackAfterARestart()
		{
			HiscoreList saved = new HiscoreList(5);
			saved.add(12345, "Guest 1", 1);
			saved.add(500, "Guest 2", 2);
			Assert.True(new ResourcesImpl(null).saveHiscores(saved.getList(), "test_hiscores"));

			HiscoreList loaded = new HiscoreList(5);
			Assert.True(new ResourcesImpl(null).loadHiscores(loaded.getList(), "test_hiscores"));
			Assert.Equal("Guest 1", loaded.getList()[0].tag);
			Assert.Equal(12345, loaded.getList()[0].score);
			Assert.Equal(500, loaded.getList()[1].score);
		}
	}
}
