using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A killable and pausable job around an IEnumerator. Every job is stepped once a frame by a
/// hidden runner behaviour. It understands <c>yield return null</c>, <c>WaitForSeconds</c> and
/// nested IEnumerators.
/// </summary>
public class Coroutine
{
	private static Runner runner;

	private readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
	private float waitSeconds;
	private bool started;

	private Coroutine(IEnumerator routine)
	{
		this.routines.Push(routine);
	}

	/// <summary>
	/// Raised once when the job ends; the argument is true when it was killed.
	/// </summary>
	public event Action<bool> OnJobComplete;

	/// <summary>
	/// Gets whether the job has not ended yet.
	/// </summary>
	private bool IsRunning { get; set; }

	/// <summary>
	/// Gets whether the job is paused. A paused job is still running.
	/// </summary>
	public bool IsPaused { get; private set; }

	/// <summary>
	/// Creates and starts a job. Its first step runs on the next frame, or at once through
	/// <see cref="Start"/>, so a completion handler can be added before anything runs.
	/// </summary>
	public static Coroutine Create(IEnumerator routine)
	{
		var job = new Coroutine(routine);
		job.IsRunning = true;

		if (!runner)
		{
			var go = new GameObject("Coroutine Runner");
			go.hideFlags = HideFlags.HideAndDontSave;
			runner = go.AddComponent<Runner>();
		}

		runner.Jobs.Add(job);
		return job;
	}

	/// <summary>
	/// Runs the first step now if it has not run yet; does nothing otherwise.
	/// </summary>
	public void Start()
	{
		if (this.IsRunning && !this.started && !this.IsPaused)
		{
			this.Step();
		}
	}

	/// <summary>
	/// Stops stepping until <see cref="Continue"/>.
	/// </summary>
	public void Pause()
	{
		this.IsPaused = this.IsRunning;
	}

	public void Continue()
	{
		this.IsPaused = false;
	}

	/// <summary>
	/// Ends the job and raises <see cref="OnJobComplete"/> with true.
	/// </summary>
	public void KillCoroutine()
	{
		this.Complete(true);
	}

	private void Step()
	{
		this.started = true;

		if (this.waitSeconds > 0f)
		{
			this.waitSeconds -= Time.deltaTime;
			if (this.waitSeconds > 0f)
			{
				return;
			}
		}

		while (this.IsRunning)
		{
			var routine = this.routines.Peek();
			bool moved;

			try
			{
				moved = routine.MoveNext();
			}
			catch (Exception e)
			{
				// As in Unity, a throwing coroutine is logged and ends; here it counts as killed.
				Debug.LogError(e);
				this.Complete(true);
				return;
			}

			if (!this.IsRunning)
			{
				return;
			}

			if (!moved)
			{
				this.routines.Pop();
				if (this.routines.Count == 0)
				{
					this.Complete(false);
					return;
				}

				continue;
			}

			var nested = routine.Current as IEnumerator;
			if (nested != null)
			{
				this.routines.Push(nested);
				continue;
			}

			var wait = routine.Current as WaitForSeconds;
			if (wait != null)
			{
				this.waitSeconds = wait.seconds;
			}

			return;
		}
	}

	private void Complete(bool killed)
	{
		if (!this.IsRunning)
		{
			return;
		}

		this.IsRunning = false;
		this.IsPaused = false;
		this.routines.Clear();

		if (this.OnJobComplete != null)
		{
			this.OnJobComplete(killed);
		}
	}

	/// <summary>
	/// Hidden behaviour that steps all running jobs each frame.
	/// </summary>
	private class Runner : MonoBehaviour
	{
		public readonly List<Coroutine> Jobs = new List<Coroutine>();

		private void Update()
		{
			// Jobs created while stepping get their first step next frame.
			var jobs = this.Jobs.ToArray();
			for (int i = 0; i < jobs.Length; i++)
			{
				if (jobs[i].IsRunning && !jobs[i].IsPaused)
				{
					jobs[i].Step();
				}
			}

			this.Jobs.RemoveAll(job => !job.IsRunning);
		}
	}
}
