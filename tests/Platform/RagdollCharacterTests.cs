/*
 * Builds a character of two bones under a RagdollCharacter and checks how it switches to and from
 * ragdoll. Turning ragdoll on rebuilds each body and joint with the mass, connection and anchor it
 * was built with. Turning it off removes them after a frame. Trigger and collision messages sent
 * to a bone come out as the character's events. Pause freezes the bodies and Continue restores
 * their motion.
 */
using UnityEngine;
using Xunit;

namespace Tests.Platform
{
	public class RagdollCharacterTests : EngineTest
	{
		/// <summary>
		/// Bones of the character built most recently, kept so that tests can inspect their
		/// components.
		/// </summary>
		GameObject hips, arm;

		/// <summary>
		/// A character with two bones: hips, and an arm jointed to the hips. It starts animated, so one frame
		/// later its bodies and joints are gone.
		/// </summary>
		RagdollCharacter Character()
		{
			var root = new GameObject("character");
			hips = new GameObject("hips");
			hips.transform.SetParent(root.transform);
			hips.AddComponent<Collider>();
			hips.AddComponent<Rigidbody>().mass = 5f;
			arm = new GameObject("arm");
			arm.transform.SetParent(hips.transform);
			arm.AddComponent<Collider>();
			arm.AddComponent<Rigidbody>().mass = 2f;
			var joint = arm.AddComponent<CharacterJoint>();
			joint.connectedBody = hips.GetComponent<Rigidbody>();
			// A non-default anchor, so the test can tell whether the rebuilt joint keeps it.
			joint.anchor = new Vector3(0f, 1f, 0f);
			var character = root.AddComponent<RagdollCharacter>();
			Host.RunFrame(0.02f);
			return character;
		}

		[Fact]
		public void RagdollOnRebuildsBodiesAndJointsAndOffRemovesThem()
		{
			var character = Character();
			// In the animated state the bones have no body or joint, and their colliders are
			// triggers.
			Assert.Null(arm.GetComponent<Rigidbody>());
			Assert.Null(arm.GetComponent<CharacterJoint>());
			Assert.True(arm.GetComponent<Collider>().isTrigger);

			character.IsRagdoll = true;
			// Setting the property twice must not duplicate anything; the Single check on joints
			// below relies on this.
			character.IsRagdoll = true;

			Assert.Equal(2, character.rigidbodies.Length);
			Assert.Single(arm.GetComponentsInChildren<CharacterJoint>(true));
			Assert.Equal(5f, hips.GetComponent<Rigidbody>().mass);
			var joint = arm.GetComponent<CharacterJoint>();
			Assert.Same(hips.GetComponent<Rigidbody>(), joint.connectedBody);
			Assert.Equal(new Vector3(0f, 1f, 0f), joint.anchor);
			Assert.False(arm.GetComponent<Collider>().isTrigger);

			character.IsRagdoll = false;
			// The removed components are only gone after a frame has run.
			Host.RunFrame(0.02f);
			Assert.Null(hips.GetComponent<Rigidbody>());
			Assert.Null(arm.GetComponent<CharacterJoint>());
			Assert.Empty(character.rigidbodies);
			// With no bodies left, Pause and Continue still report true.
			Assert.True(character.Pause());
			Assert.True(character.Continue());
		}

		[Fact]
		public void BoneTriggerAndCollisionMessagesReachTheCharactersEvents()
		{
			var character = Character();
			string heard = null;
			Collision collision = null;
			character.TriggerEnter += (self, other) => heard = self.gameObject.name + " hit " + other.gameObject.name;
			character.CollisionExit += col => collision = col;
			var wall = new GameObject("wall").AddComponent<Collider>();
			var sent = new Collision();

			// RequireReceiver makes the engine log an error if no component on the bone handles
			// the message.
			arm.SendMessage("OnTriggerEnter", wall, SendMessageOptions.RequireReceiver);
			hips.SendMessage("OnCollisionExit", sent, SendMessageOptions.RequireReceiver);

			Assert.Equal("arm hit wall", heard);
			Assert.Same(sent, collision);
		}

		[Fact]
		public void PauseFreezesTheBodiesOnceAndContinueRestoresTheirMotion()
		{
			var character = Character();
			character.IsRagdoll = true;
			var body = hips.GetComponent<Rigidbody>();
			body.velocity = new Vector3(0f, -3f, 0f);

			Assert.True(character.Pause());
			// A second Pause returns false, because the character is already paused.
			Assert.False(character.Pause());
			Assert.True(body.isKinematic);
			// The velocity is zeroed while paused, so that the -3 read afterwards proves Continue
			// restored the saved value.
			body.velocity = Vector3.zero;
			Assert.True(character.Continue());

			Assert.False(character.Continue());
			Assert.False(body.isKinematic);
			Assert.Equal(new Vector3(0f, -3f, 0f), body.velocity);
		}
	}
}
