/*
 * Runs each family of statemachine actions in a one-state graph and checks its effect on objects
 * or graph parameters. Actions are built with New from name and value pairs. A parameter is passed
 * with Ref to refer to a graph parameter, with Val as a literal value, or as a plain cast value.
 * Graph parameters come from Param and are read back through the runtime's lookup after frames
 * have run. Static engine values such as Time.timeScale are set inside the test and left to the
 * base class to reset.
 */
using elbeRo.Statemachine;
using elbeRo.Statemachine.Actions.Animator;
using elbeRo.Statemachine.Actions.Math;
using elbeRo.Statemachine.Actions.NavMeshAgent;
using elbeRo.Statemachine.Actions.Parameter;
using elbeRo.Statemachine.Actions.ParticleSystem;
using elbeRo.Statemachine.Actions.PlayerPrefs;
using elbeRo.Statemachine.Actions.Random;
using elbeRo.Statemachine.Actions.Time;
using elbeRo.Statemachine.Actions.UI;
using elbeRo.UI.Menu;
using UnityEngine;
using Xunit;
using V2 = elbeRo.Statemachine.Actions.Math.Vector2;
using V3 = elbeRo.Statemachine.Actions.Math.Vector3;

namespace Tests.Statemachine
{
	/// <summary>
	/// Each action family run by a GameObjectRuntime in a one-state graph.
	/// </summary>
	public class ActionTests : GraphTest
	{
		/// <summary>
		/// The actions refer to the spawned GameObject through this parameter, as the tests on go
		/// show.
		/// </summary>
		StatemachineParameter Self => self;

		/// <summary>Runs the actions in the start state for a frame; returns the runtime's parameter lookup.</summary>
		System.Func<string, StatemachineParameter> RunState(GameObject go, params SerializedAction[] actions)
		{
			// After the state is added, the object is spawned and one 0.02 s frame runs, so every
			// action has executed at least once.
			AddState("S", actions);
			var runtime = Spawn(go);
			Run(0.02f);
			return runtime.Controller.GetParameter;
		}

		[Fact]
		public void AnimatorSetFloatWritesTheNamedParameterOfAChildAnimator()
		{
			var go = new GameObject("pet");
			var body = new GameObject("body");
			body.transform.SetParent(go.transform);
			var animator = body.AddComponent<Animator>();
			// The Animator sits on a child, so the action must search below the referenced object.
			RunState(go, New<AnimatorSetFloat>("gameObject", Ref<GameObjectParameter>(Self), "parameterName", Val<StringParameter>("speed"), "value", (FloatParameter)2.5f));
			Assert.Equal(2.5f, animator.GetFloat(Animator.StringToHash("speed")));
		}

		[Theory]
		[InlineData(true, "Player")]
		[InlineData(false, "Untagged")]
		public void SetTagTagsChildrenOnlyWhenAsked(bool includeChildren, string childTag)
		{
			var go = new GameObject("pet");
			var child = new GameObject("ear");
			child.transform.SetParent(go.transform);
			// The tag and the flag are passed as plain values, not wrapped parameters.
			RunState(go, New<elbeRo.Statemachine.Actions.GameObject.SetTag>("gameObject", Ref<GameObjectParameter>(Self), "tag", "Player", "includeChildren", includeChildren));
			Assert.Equal("Player", go.tag);
			Assert.Equal(childTag, child.tag);
		}

		[Theory]
		[InlineData(MathAction.Operation.Divide, 3)]
		[InlineData(MathAction.Operation.Max, 9)]
		[InlineData(MathAction.Operation.Subtract, 5)]
		public void MathActionAppliesItsOperationToIntParameters(MathAction.Operation op, int expected)
		{
			var a = Param("a", ParameterType.Int);
			a.IntValue = 7;
			var b = Param("b", ParameterType.Int);
			// Max uses 9 so that the result differs from the source. The rows give 7 / 2 = 3 by
			// integer truncation, max(7, 9) = 9 and 7 - 2 = 5.
			float argument = op == MathAction.Operation.Max ? 9f : 2f;
			var get = RunState(null, New<MathAction>("source", Ref<IntParameter>(a), "operation", op, "argument", (FloatParameter)argument, "target", Ref<IntParameter>(b)));
			Assert.Equal(expected, get("b").IntValue);
		}

		[Fact]
		public void VectorSetActionsChangeTheirResult()
		{
			var v2 = Param("v2", ParameterType.Vector2);
			var v3 = Param("v3", ParameterType.Vector3);
			var get = RunState(null,
				New<V2.Set>("x", (FloatParameter)1f, "y", (FloatParameter)2f, "result", Ref<Vector2Parameter>(v2)),
				New<V3.Set>("x", (FloatParameter)3f, "y", (FloatParameter)4f, "z", (FloatParameter)5f, "result", Ref<Vector3Parameter>(v3)));
			Assert.Equal(new Vector2(1f, 2f), get("v2").Vector2Value);
			Assert.Equal(new Vector3(3f, 4f, 5f), get("v3").Vector3Value);
		}

		[Fact]
		public void UnscaledVectorLerpActionsStepByUnscaledTimeTimesSmooth()
		{
			var v2 = Param("v2", ParameterType.Vector2);
			var v3 = Param("v3", ParameterType.Vector3);
			// With a time scale of 0 a scaled lerp could not move, so a result of 2 shows that
			// unscaled time was used.
			Time.timeScale = 0f;
			var get = RunState(null,
				New<V2.Lerp>("a", Val<Vector2Parameter>(Vector2.zero), "b", Val<Vector2Parameter>(new Vector2(10f, 10f)), "smooth", (FloatParameter)10f,
					"unscaled", true, "result", Ref<Vector2Parameter>(v2), "everyFrame", true),
				New<V3.Lerp>("a", Val<Vector3Parameter>(Vector3.zero), "b", Val<Vector3Parameter>(new Vector3(10f, 10f, 10f)), "smooth", (FloatParameter)10f,
					"unscaled", true, "result", Ref<Vector3Parameter>(v3), "everyFrame", true));
			// 0.02 s × 10 moves a fifth of the way.
			Assert.Equal(2f, get("v2").Vector2Value.x, 3);
			Assert.Equal(2f, get("v3").Vector3Value.z, 3);
		}

		[Fact]
		public void NavMeshAgentActionsSetSpeedAndDestination()
		{
			var go = new GameObject("dog");
			var agent = go.AddComponent<UnityEngine.AI.NavMeshAgent>();
			RunState(go,
				New<SetSpeed>("gameObject", Ref<GameObjectParameter>(Self), "speed", (FloatParameter)5f),
				New<SetDesination>("gameObject", Ref<GameObjectParameter>(Self), "destination", Val<Vector3Parameter>(new Vector3(10f, 0f, 0f)), "target", new GameObjectParameter()));
			// About one second at speed 5 covers roughly half the 10-unit path along x, and z
			// stays 0.
			Run(0.98f);
			Assert.Equal(5f, agent.speed);
			Assert.InRange(go.transform.position.x, 4.5f, 5.5f);
			Assert.Equal(0f, go.transform.position.z);
		}

		[Fact]
		public void SetIntWritesTheReferencedParameter()
		{
			var n = Param("n", ParameterType.Int);
			var get = RunState(null, New<SetInt>("parameter", Ref<IntParameter>(n), "value", (IntParameter)5));
			Assert.Equal(5, get("n").IntValue);
		}

		[Fact]
		public void ParticleSystemPlayStartsTheSystem()
		{
			var go = new GameObject("splash");
			var ps = go.AddComponent<ParticleSystem>();
			RunState(go, New<ParticleSystemPlay>("gameObject", Ref<GameObjectParameter>(Self), "includeChildren", (BoolParameter)true));
			Assert.True(ps.isPlaying);
		}

		[Theory]
		[InlineData(null)]
		[InlineData("secret")]
		public void PlayerPrefActionsSaveAndLoadAnInt(string secret)
		{
			var result = Param("coins", ParameterType.Int);
			var key = Val<StringParameter>("coins");
			// With a null secret the value is stored under the plain key. With a secret nothing is
			// stored under "coins", yet the value still reads back through the same key and
			// secret.
			var pw = Val<StringParameter>(secret);
			var get = RunState(null,
				New<SetPlayerPrefInt>("key", key, "encyptionSecret", pw, "value", (IntParameter)42),
				New<GetPlayerPrefInt>("key", key, "encyptionSecret", pw, "defaultValue", (IntParameter)0, "result", Ref<IntParameter>(result)));
			Assert.Equal(42, get("coins").IntValue);
			Assert.Equal(secret == null, PlayerPrefs.HasKey("coins"));
		}

		[Fact]
		public void SpherePointsKeepTheirDepth()
		{
			var on = Param("on", ParameterType.Vector3);
			var inside = Param("inside", ParameterType.Vector3);
			var get = RunState(null,
				New<OnSphere>("result", Ref<Vector3Parameter>(on), "radius", (FloatParameter)5f, "everyFrame", true),
				New<InsideSphere>("result", Ref<Vector3Parameter>(inside), "radius", (FloatParameter)2f, "everyFrame", true));
			// Each frame re-rolls both points. The flag proves that some frame gave both points a
			// non-zero z, so the points are not confined to a plane.
			bool depth = false;
			for (int i = 0; i < 10; i++)
			{
				Assert.Equal(5f, get("on").Vector3Value.magnitude, 3);
				Assert.InRange(get("inside").Vector3Value.magnitude, 0f, 2f);
				depth |= get("on").Vector3Value.z != 0f && get("inside").Vector3Value.z != 0f;
				Run(0.02f);
			}
			Assert.True(depth);
		}

		[Theory]
		[InlineData(true, 0.05f)]
		[InlineData(false, 0f)]
		public void GetDeltaTimeStoresScaledOrUnscaledFrameTime(bool unscaled, float expected)
		{
			var dt = Param("dt", ParameterType.Float);
			AddState("S", New<GetDeltaTime>("store", Ref<FloatParameter>(dt), "everyFrame", true, "unscaled", unscaled));
			var runtime = Spawn();
			// The time scale is set after spawning but before the frame, so the scaled delta is 0
			// and the unscaled delta is 0.05.
			Time.timeScale = 0f;
			Host.RunFrame(0.05f);
			Assert.Equal(expected, runtime.Controller.GetParameter("dt").FloatValue, 4);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void ActivateMenuSwitchesTheCurrentMenu(bool immediately)
		{
			// The manager has two child menus. Shop starts inactive and Main is made current, so
			// the action must hide Main and show Shop within the one frame, in both modes.
			var manager = new GameObject("Menus").AddComponent<MenuManager>();
			var main = new GameObject("Main").AddComponent<Menu>();
			var shop = new GameObject("Shop").AddComponent<Menu>();
			main.transform.SetParent(manager.transform);
			shop.transform.SetParent(manager.transform);
			shop.gameObject.SetActive(false);
			manager.ActivateMenu("Main");
			RunState(null, New<ActivateMenu>("menuName", "Shop", "immediately", immediately));
			Assert.Same(shop, manager.CurrentMenu);
			Assert.True(shop.gameObject.activeSelf);
			Assert.False(main.gameObject.activeSelf);
		}
	}
}
