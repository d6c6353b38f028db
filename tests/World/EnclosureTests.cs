/*
 * World tests on enclosure views: which minigame a tap starts, what the bowls, objects, dirt and
 * drag target show for a record's state, and where the enclosure camera points. Each test builds
 * the scene with LoadScene and uses the first enclosure, which loads unlocked, or the second,
 * which loads locked. Record fields are set, then UpdateView pushes them to the view. Its flag
 * chooses between an immediate change (true) and an animated one (false).
 */
using System.Linq;
using Example;
using PetHotel.GameLogic.Minigames;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;
using Xunit;

namespace Tests.World
{
	public class EnclosureTests : WorldTest
	{
		static GameObject Fill(Bowl bowl, BowlState state)
		{
			// Each bowl has one child per BowlState, in the order of the enum, so the state's
			// integer value picks its child.
			return bowl.transform.GetChild((int)state).gameObject;
		}

		[Fact]
		public void TappingAnUnlockedEnclosure_StartsItsMinigameOnIt()
		{
			var scene = LoadScene();
			Host.RunFrame(0.02f);

			// A click on the locked enclosure is handled (the call returns true) but starts no
			// minigame.
			Assert.True(Host.Click(scene.Enclosures[1].gameObject));
			Assert.Null(MinigameRuntimeManager.Current);

			Assert.True(Host.Click(scene.Enclosures[0].gameObject));
			var runtime = MinigameRuntimeManager.Current;
			Assert.NotNull(runtime);
			Assert.Same(scene.Enclosures[0].Controller, runtime.Target);
			Assert.Equal(data.EnclosureMinigame.Id, runtime.MinigameSettingsInstance.Id);
			Assert.Empty(errors);
		}

		[Fact]
		public void Loading_ShowsBowlsAndObjectsOnlyInUnlockedEnclosures()
		{
			var scene = LoadScene();
			var open = scene.Enclosures[0];
			var locked = scene.Enclosures[1];

			// The unlocked enclosure shows only the empty child of its bowl, plus its object. The
			// locked one hides even its empty bowl and its object.
			Assert.True(Fill(open.FoodBowl, BowlState.Empty).activeSelf);
			Assert.False(Fill(open.FoodBowl, BowlState.Full).activeSelf);
			Assert.True(open.InteractableObjects.Single().gameObject.activeSelf);
			Assert.False(Fill(locked.WaterBowl, BowlState.Empty).activeSelf);
			Assert.False(locked.InteractableObjects.Single().gameObject.activeSelf);

			open.EnableInteractableObjects(false);
			Assert.False(open.InteractableObjects.Single().IsInteractable);
			// The unlocked flag has no effect on the view until UpdateView runs; after it, the
			// bowl and the object appear.
			locked.Record.IsUnlocked = true;
			locked.Controller.UpdateView(true);
			Assert.True(Fill(locked.WaterBowl, BowlState.Empty).activeSelf);
			Assert.True(locked.InteractableObjects.Single().gameObject.activeSelf);
		}

		[Theory]
		[InlineData(BowlState.Full, false, true)]
		[InlineData(BowlState.Half, true, false)]
		public void RefillingABowl_ShowsItsStateAndPlaysTheEffectOnlyWhenAnimated(BowlState state, bool immediately, bool effect)
		{
			var enclosure = LoadScene().Enclosures[0];
			enclosure.Record.FoodBowlState = state;
			enclosure.Controller.UpdateView(immediately);

			Assert.True(Fill(enclosure.FoodBowl, state).activeSelf);
			Assert.False(Fill(enclosure.FoodBowl, BowlState.Empty).activeSelf);
			// The effect plays only on the bowl whose state changed, and only for an animated
			// update. The water bowl is untouched in both cases.
			Assert.Equal(effect, enclosure.FoodBowl.GetComponentInChildren<ParticleSystem>(true).isPlaying);
			Assert.False(enclosure.WaterBowl.GetComponentInChildren<ParticleSystem>(true).isPlaying);
		}

		[Fact]
		public void Dirt_JumpsOnLoadAndTriggersLater()
		{
			var enclosure = LoadScene().Enclosures[0];
			var animator = enclosure.Dirt.GetComponent<Animator>();
			Assert.Equal(Animator.StringToHash("Base Layer.Clean"), animator.GetCurrentAnimatorStateInfo(0).fullPathHash);

			// Dirt starts in the Clean animator state. An animated update only sets the Dirty
			// parameter, so the state is still Clean in the same frame. An immediate update jumps
			// straight to the Dirty state.
			enclosure.Record.IsDirty = true;
			enclosure.Controller.UpdateView(false);
			Assert.True(animator.GetBool(Animator.StringToHash("Dirty")));
			Assert.Equal(Animator.StringToHash("Base Layer.Clean"), animator.GetCurrentAnimatorStateInfo(0).fullPathHash);
			enclosure.Controller.UpdateView(true);
			Assert.Equal(Animator.StringToHash("Base Layer.Dirty"), animator.GetCurrentAnimatorStateInfo(0).fullPathHash);
		}

		[Fact]
		public void DirtDragTarget_ShowsAndHidesItsHighlight()
		{
			var enclosure = LoadScene().Enclosures[0];
			var fx = new GameObject("Sparkles");
			var target = enclosure.DragTargets.Single();
			Assert.Equal(DragTargetType.Enclosure, target.DragTarget);
			((Dirt)target).Set("highlightFX", fx).Set("highlightOffset", Vector3.up);

			// The highlight effect was assigned before this call. Showing places it as the dirt's
			// first child, at the dirt's position plus the offset.
			target.ShowHighlight(true);
			var highlight = enclosure.Dirt.transform.GetChild(0).gameObject;
			Assert.True(highlight.activeSelf);
			Assert.Equal(enclosure.Dirt.transform.position + Vector3.up, highlight.transform.position);

			target.ShowHighlight(false);
			Assert.False(highlight.activeSelf);
		}

		[Fact]
		public void Camerapoint_LooksAtItsEnclosure()
		{
			var enclosure = LoadScene().Enclosures[1];
			Host.RunFrame(0.02f);

			var camera = enclosure.Camera.transform;
			var expected = (enclosure.transform.position - camera.position).normalized;
			// The tolerance absorbs floating-point error in the direction, and the message prints
			// both vectors if the check fails.
			Assert.True((camera.forward - expected).magnitude < 1e-4f, camera.forward + " vs " + expected);
		}
	}
}
