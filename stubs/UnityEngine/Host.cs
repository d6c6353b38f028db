// NOT Unity API: the host's entry into the engine stand-in. Unity's player loop, input devices and scene
// loading are replaced by these calls; the example, the tests and all runs drive time and input only through it.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	/// <summary>
	/// Runs frames, feeds input and sets up the environment the engine would provide.
	/// </summary>
	public static class Host
	{
		/// <summary>
		/// Longest stretch of time that fixed updates catch up on in one frame, as the engine's maximum allowed timestep.
		/// </summary>
		const float MaximumDeltaTime = 1f / 3f;

		static float fixedAccumulator;

		/// <summary>
		/// Runs one frame of the given unscaled length: advances Time, calls FixedUpdate (once per fixed step that
		/// has elapsed), Update and LateUpdate on every enabled component of an active GameObject, in creation order,
		/// then runs the destroys requested during the frame. Each pass takes its list of components when it starts,
		/// so an object created during Update gets LateUpdate in the same frame and Update from the next.
		/// </summary>
		public static void RunFrame(float deltaTime)
		{
			foreach (var key in Input.pressed)
			{
				Input.down.Add(key);
			}
			Input.pressed.Clear();

			Time.frameCount++;
			Time.unscaledDeltaTime = deltaTime;
			Time.unscaledTime += deltaTime;
			float scaled = deltaTime * Time.timeScale;

			fixedAccumulator += System.Math.Min(scaled, MaximumDeltaTime);
			Time.deltaTime = Time.fixedDeltaTime;
			while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Broadcast("FixedUpdate", null);
			}

			Time.deltaTime = scaled;
			Broadcast("Update", null);
			Broadcast("LateUpdate", null);

			Object.FlushDestroys();
			Input.down.Clear();
		}

		/// <summary>
		/// Makes Input.GetKeyDown return true for the key during the next frame only.
		/// </summary>
		public static void PressKey(KeyCode key)
		{
			Input.pressed.Add(key);
		}

		/// <summary>
		/// Delivers a pointer click to the object, as a tap on it would: the click goes to the enabled
		/// IPointerClickHandler components of the nearest object, from the target up its parents, that has any.
		/// Returns whether a handler received it; an inactive or destroyed object receives nothing.
		/// </summary>
		public static bool Click(GameObject target)
		{
			if (!target || !target.activeInHierarchy)
			{
				return false;
			}
			for (var t = target.transformComponent; t != null; t = t.parentTransform)
			{
				bool handled = false;
				foreach (var c in t.go.components.ToArray())
				{
					if (c is IPointerClickHandler handler && c.enabledState && !c.destroyed)
					{
						handled = true;
						try
						{
							handler.OnPointerClick(new PointerEventData());
						}
						catch (System.Exception ex)
						{
							Debug.LogException(ex);
						}
					}
				}
				if (handled)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Sends OnApplicationPause(paused) to every enabled component of an active GameObject, as when the app
		/// goes to or returns from the background.
		/// </summary>
		public static void Pause(bool paused)
		{
			Broadcast("OnApplicationPause", paused);
		}

		/// <summary>
		/// Quits as the engine does: OnApplicationQuit to every enabled component of an active GameObject, then every
		/// GameObject is destroyed (OnDisable, OnDestroy) and PlayerPrefs are saved.
		/// </summary>
		public static void Quit()
		{
			Broadcast("OnApplicationQuit", null);
			DestroyAll();
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Returns the stand-in to its starting state between tests: destroys every GameObject (with OnDisable and
		/// OnDestroy), forgets pending destroys, input and registered resources, restarts Time, restores the default
		/// network state and drops the PlayerPrefs held in memory (the file, if saved, is read again on next use).
		/// </summary>
		public static void Reset()
		{
			DestroyAll();
			Object.ClearPendingDestroys();
			Input.pressed.Clear();
			Input.down.Clear();
			Resources.assets.Clear();
			PlayerPrefs.Unload();
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			QualitySettings.levelNames = QualitySettings.DefaultNames;
			Time.deltaTime = Time.unscaledDeltaTime = Time.unscaledTime = 0f;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			Time.frameCount = 0;
			fixedAccumulator = 0f;
		}

		/// <summary>
		/// Makes the asset loadable with Resources.Load under the name (its path in a Resources folder).
		/// </summary>
		public static void RegisterResource(string name, Object asset)
		{
			Resources.assets[name] = asset;
		}

		/// <summary>
		/// Points Application.persistentDataPath (and so the PlayerPrefs file) at a folder.
		/// </summary>
		public static void SetPersistentDataPath(string path)
		{
			Application.persistentDataPath = path;
			PlayerPrefs.Unload();
		}

		/// <summary>
		/// Sets what Application.internetReachability reports.
		/// </summary>
		public static void SetInternetReachability(NetworkReachability reachability)
		{
			Application.internetReachability = reachability;
		}

		/// <summary>
		/// Gives the project that many quality levels, named by number beyond the six of a default project.
		/// </summary>
		public static void SetQualityLevels(int count)
		{
			var names = new string[count];
			for (int i = 0; i < count; i++)
			{
				names[i] = i < QualitySettings.DefaultNames.Length ? QualitySettings.DefaultNames[i] : "Level " + i;
			}
			QualitySettings.levelNames = names;
		}

		static void DestroyAll()
		{
			for (int round = 0; GameObject.live.Count > 0 && round < 10; round++)
			{
				foreach (var go in GameObject.live.ToArray())
				{
					if (go && go.transformComponent.parentTransform == null)
					{
						Object.DestroyImmediate(go);
					}
				}
			}
		}

		/// <summary>
		/// Sends the message to every enabled component of an active GameObject, in creation order.
		/// </summary>
		static void Broadcast(string message, object argument)
		{
			var targets = new List<Component>();
			foreach (var go in GameObject.live)
			{
				targets.AddRange(go.components);
			}
			foreach (var c in targets)
			{
				if (c.enabledState && !c.destroyed)
				{
					Messages.Send(c, message, argument);
				}
			}
		}
	}
}
