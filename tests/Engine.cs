using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Base of every test class: the engine stand-in is one static world, so each test starts from an empty
	/// scene with its own persistent data folder, and drives time only through the host entry.
	/// </summary>
	public abstract class EngineTest : IDisposable
	{
		protected readonly string dataPath;

		protected EngineTest()
		{
			Host.Reset();
			dataPath = Path.Combine(Path.GetTempPath(), "pethotel-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dataPath);
			Host.SetPersistentDataPath(dataPath);
		}

		/// <summary>Runs frames of the given length until the given time has passed.</summary>
		protected static void Run(float seconds, float step = 0.02f)
		{
			for (float t = 0f; t < seconds; t += step)
				Host.RunFrame(step);
		}

		public virtual void Dispose()
		{
			Host.Reset();
			try { Directory.Delete(dataPath, true); } catch (IOException) { }
		}
	}
}
