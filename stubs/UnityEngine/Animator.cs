// Stand-in for the engine's animation: Animator (parameters and the current state of each layer; no animation
// controller, clips or blending), AnimatorStateInfo, AnimatorControllerParameterType, Avatar and the legacy Animation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Types of animator parameters (values as in the engine).
	/// </summary>
	public enum AnimatorControllerParameterType
	{
		Trigger = 9
	}

	/// <summary>
	/// A rig description used by an Animator.
	/// </summary>
	public class Avatar : Object
	{
	}

	/// <summary>
	/// The state an Animator layer is in.
	/// </summary>
	public struct AnimatorStateInfo
	{
		/// <summary>
		/// Hash of the layer-qualified state name, such as "Base Layer.Idle".
		/// </summary>
		public int fullPathHash { get; internal set; }
	}

	/// <summary>
	/// Keeps animator parameters by hash and the state each layer was last sent to by Play or CrossFade.
	/// Triggers stay set until ResetTrigger, since no transition consumes them here.
	/// </summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<int, float> floats = new Dictionary<int, float>();
		readonly Dictionary<int, int> ints = new Dictionary<int, int>();
		readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
		readonly Dictionary<int, AnimatorStateInfo> states = new Dictionary<int, AnimatorStateInfo>();

		public Avatar avatar { get; set; }

		/// <summary>
		/// The id of a parameter or state name: the CRC-32 of its UTF-8 bytes, as the engine computes it.
		/// </summary>
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
			{
				crc ^= b;
				for (int i = 0; i < 8; i++)
				{
					crc = (crc & 1u) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
				}
			}
			return unchecked((int)~crc);
		}

		#region Parameters

		public float GetFloat(int id)
		{
			return this.floats.TryGetValue(id, out var value) ? value : 0f;
		}

		public void SetFloat(int id, float value)
		{
			this.floats[id] = value;
		}

		public int GetInteger(int id)
		{
			return this.ints.TryGetValue(id, out var value) ? value : 0;
		}

		public void SetInteger(int id, int value)
		{
			this.ints[id] = value;
		}

		public bool GetBool(int id)
		{
			return this.bools.TryGetValue(id, out var value) && value;
		}

		public void SetBool(int id, bool value)
		{
			this.bools[id] = value;
		}

		public void SetTrigger(int id)
		{
			this.bools[id] = true;
		}

		public void SetTrigger(string name)
		{
			this.SetTrigger(StringToHash(name));
		}

		public void ResetTrigger(int id)
		{
			this.bools[id] = false;
		}

		#endregion

		#region States

		/// <summary>
		/// Switches the layer (-1: the base layer) to the state at once. A name without a dot is qualified with the
		/// layer's name, "Base Layer" for layer 0 and "Layer n" for the others.
		/// </summary>
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			layer = Math.Max(0, layer);
			string path = stateName.Contains(".") ? stateName : (layer == 0 ? "Base Layer" : "Layer " + layer) + "." + stateName;
			this.states[layer] = new AnimatorStateInfo { fullPathHash = StringToHash(path) };
		}

		/// <summary>
		/// Moves the layer to the state; without blending here the switch is immediate.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration, int layer)
		{
			this.Play(stateName, layer);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return this.states.TryGetValue(layerIndex, out var info) ? info : default(AnimatorStateInfo);
		}

		#endregion
	}

	/// <summary>
	/// The legacy animation component; nothing is animated.
	/// </summary>
	public sealed class Animation : Behaviour
	{
		public bool playAutomatically { get; set; } = true;

		public bool Play()
		{
			return true;
		}

		public void Stop()
		{
		}
	}
}
