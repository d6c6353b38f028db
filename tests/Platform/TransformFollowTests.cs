/*
 * Checks two transform components across one host frame. ConstrainTransform puts frozen position,
 * scale and rotation axes back to their values when it was added. AnchorTransform copies only the
 * linked parts of its target, and only in the update cycle it is set to use.
 */
using System.Reflection;
using elbeRo;
using UnityEngine;
using Xunit;

namespace Tests.Platform
{
	public class TransformFollowTests : EngineTest
	{
		[Fact]
		public void ConstrainTransformRestoresTheFrozenAxesAfterEachFrame()
		{
			var go = new GameObject("constrained");
			go.transform.position = new Vector3(1f, 2f, 3f);
			var constrain = go.AddComponent<ConstrainTransform>();
			// The constraints field is private, so it is set by reflection with a combination of
			// flags.
			typeof(ConstrainTransform).GetField("constraints", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(constrain,
				ConstrainTransform.TransformConstraints.FreezePositionX | ConstrainTransform.TransformConstraints.FreezePositionZ
				| ConstrainTransform.TransformConstraints.FreezeScaleY | ConstrainTransform.TransformConstraints.FreezeRotationX);

			// These changes come after the component was added. The frozen axes return to their
			// earlier values: x 1 and z 3 for position, y 1 for scale. The free axes keep the new
			// values, so position y is 6 and scale is x 2, z 4.
			go.transform.position = new Vector3(5f, 6f, 7f);
			go.transform.localScale = new Vector3(2f, 3f, 4f);
			go.transform.rotation = Quaternion.Euler(30f, 90f, 0f);
			Host.RunFrame(0.02f);

			Assert.Equal(new Vector3(1f, 6f, 3f), go.transform.position);
			Assert.Equal(new Vector3(2f, 1f, 4f), go.transform.localScale);
			// Only the frozen x axis turns back.
			Assert.Equal(0f, go.transform.rotation.eulerAngles.x, 3);
			Assert.Equal(90f, go.transform.rotation.eulerAngles.y, 3);
		}

		[Theory]
		[InlineData(AnchorTransform.UpdateType.Update, 0.01f, true)]
		[InlineData(AnchorTransform.UpdateType.LateUpdate, 0.01f, true)]
		[InlineData(AnchorTransform.UpdateType.FixedUpdate, 0.01f, false)]
		[InlineData(AnchorTransform.UpdateType.FixedUpdate, 0.02f, true)]
		public void AnchorTransformFollowsTheTargetsLinkedValuesInItsUpdateCycle(AnchorTransform.UpdateType updateType, float step, bool follows)
		{
			var target = new GameObject("target").transform;
			var anchor = new GameObject("follower").AddComponent<AnchorTransform>();
			anchor.target = target;
			// Rotation is not linked, so the follower stays at identity even though the target
			// turns 45°.
			anchor.linkType = AnchorTransform.AnchorType.Position | AnchorTransform.AnchorType.Scale;
			anchor.updateType = updateType;

			target.position = new Vector3(4f, 5f, 6f);
			target.rotation = Quaternion.Euler(0f, 0f, 45f);
			target.localScale = new Vector3(2f, 2f, 2f);
			Host.RunFrame(step);

			// When the follower does not follow, it keeps the defaults of a new object: position
			// zero and scale one.
			Assert.Equal(follows ? target.position : Vector3.zero, anchor.transform.position);
			Assert.Equal(follows ? target.localScale : Vector3.one, anchor.transform.localScale);
			Assert.Equal(Quaternion.identity, anchor.transform.rotation);
		}
	}
}
