using UnityEngine;
using Xunit;

namespace Tests
{
	public class SmokeTest : EngineTest
	{
		[Fact]
		public void CoroutineRunsOverFrames()
		{
			int steps = 0;
			Coroutine.Create(Count(() => steps++));
			Run(0.1f);
			Assert.Equal(3, steps);
		}

		static System.Collections.IEnumerator Count(System.Action a)
		{
			for (int i = 0; i < 3; i++) { a(); yield return null; }
		}
	}
}
