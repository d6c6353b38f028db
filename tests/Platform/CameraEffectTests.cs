/*
 * Checks two rendering components on a camera tagged "MainCamera". Refraction must add exactly one
 * screen-grab command buffer and take it away again. ReflectiveObject must register with a
 * ReflectionFx on that camera only while it is active.
 */
using elbeRo.Rendering;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

namespace Tests.Platform
{
	public class CameraEffectTests : EngineTest
	{
		static Camera MainCamera()
		{
			var go = new GameObject("camera");
			go.tag = "MainCamera";
			return go.AddComponent<Camera>();
		}

		[Fact]
		public void RefractionQueuesOneScreenGrabPerCameraAndRemovesItWhenDisabled()
		{
			var camera = MainCamera();
			var glass = new GameObject("glass");
			glass.AddComponent<Renderer>();
			var refraction = glass.AddComponent<Refraction>();

			// Rendering twice shows the second render does not add another buffer.
			camera.Render();
			camera.Render();

			var buffers = camera.GetCommandBuffers(CameraEvent.AfterSkybox);
			Assert.Single(buffers);
			int id = Shader.PropertyToID("_ScreenCopyTexture");
			// The buffer copies the active target into a temporary texture, identified by the
			// property id of "_ScreenCopyTexture", and then publishes it globally as
			// "_GrabTexture".
			Assert.Equal(new[] { "GetTemporaryRT #" + id + " -1x-1 depth 0 Bilinear RGB565", "Blit CurrentActive #" + id,
				"SetGlobalTexture _GrabTexture #" + id }, buffers[0].Commands);

			// Disabling removes the buffer at once, without a render. Re-enabling adds it back
			// only at the next render.
			refraction.enabled = false;
			Assert.Equal(0, camera.commandBufferCount);
			refraction.enabled = true;
			camera.Render();
			Assert.Equal(1, camera.commandBufferCount);
		}

		[Fact]
		public void ReflectiveObjectRegistersWithTheMainCamerasEffectWhileEnabled()
		{
			var logged = new System.Collections.Generic.List<LogType>();
			Application.LogCallback onLog = (message, stackTrace, type) => logged.Add(type);
			Application.logMessageReceived += onLog;
			// This object is added while no main camera exists. The only requirement is that no
			// exception gets logged.
			new GameObject("without camera").AddComponent<ReflectiveObject>();
			Application.logMessageReceived -= onLog;
			Assert.DoesNotContain(LogType.Exception, logged);

			var effect = MainCamera().gameObject.AddComponent<ReflectionFx>();
			var mirror = new GameObject("mirror").AddComponent<ReflectiveObject>();

			Assert.Equal(new[] { mirror.transform }, effect.ReflectiveObjects);
			// Deactivating the GameObject takes the object off the effect's list, just as
			// disabling would.
			mirror.gameObject.SetActive(false);
			Assert.Empty(effect.ReflectiveObjects);
		}
	}
}
