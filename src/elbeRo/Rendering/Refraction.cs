/*
 * Copies the screen into a temporary render texture for each camera that renders this object,
 * using one command buffer added per camera, and publishes the copy as a global texture under a
 * configurable name. The cameras dictionary records which cameras already hold a buffer. Cleanup
 * removes all the buffers so the next render rebuilds them; it runs on enable, on disable and
 * whenever the object renders while inactive.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace elbeRo.Rendering
{
	[AddComponentMenu("evdaTia/Rendering/Refraction")]
	[ExecuteInEditMode]
	public class Refraction : CachedMonoBehaviour
	{
        
        [SerializeField]
		Shader shader;
        Material material;
		
		public enum Quality { Low, Medium, High, Ultra }
		[SerializeField]
		Quality quality = Quality.Medium;
		
		[SerializeField]
		CameraEvent cameraEvent = CameraEvent.AfterSkybox;
        [SerializeField]
        string samplerName = "_GrabTexture";
		
		[SerializeField]
		BuiltinRenderTextureType target = BuiltinRenderTextureType.CurrentActive;

        protected override void OnEnable()
        {
            base.OnEnable();

            if (!SystemInfo.supportsRenderTextures)
            {
                enabled = false;
                return;
            }

            Cleanup();
        }

        public void OnDisable()
        {
            Cleanup();

            // The material is hidden and never saved, so it is destroyed here and made again on
            // the next render.
            if (material)
            {
                DestroyImmediate(material);
            }
        }
		
		Dictionary<Camera, CommandBuffer> cameras = new Dictionary<Camera, CommandBuffer>();
		
		public void OnWillRenderObject()
		{
			var act = gameObject.activeInHierarchy && enabled;
			
			if (!act)
			{
				Cleanup();
				return;
			}
			
			var cam = Camera.current;
			
			if (!cam)
				return;
			
			CommandBuffer buf = null;
			// A camera keeps its buffer until Cleanup runs, so the buffer is built only on that
			// camera's first render, and field changes take effect only after a Cleanup.
			if (cameras.ContainsKey(cam))
				return;
			
			buf = new CommandBuffer();
			buf.name = "Grab screen";
			cameras[cam] = buf;
			
			if (!material && shader)
			{
				material = new Material(shader);
				material.hideFlags = HideFlags.HideAndDontSave;
			}
			
			// RGB565 has no alpha channel and uses less memory; Default is the fallback where the
			// platform does not support it.
			var format = RenderTextureFormat.RGB565;
			if (!SystemInfo.SupportsRenderTextureFormat(format))
				format = RenderTextureFormat.Default;

            int screenCopyID = Shader.PropertyToID("_ScreenCopyTexture");

            // Width and height of -1 size the texture to the camera's full pixel size, and 0
            // requests no depth buffer.
            buf.GetTemporaryRT(screenCopyID, -1, -1, 0, FilterMode.Bilinear, format);
			
			// get screen
			if (material && shader)
			{
				buf.Blit(target, screenCopyID, material);
			}
			else
			{
				buf.Blit(target, screenCopyID);
			}
			
			buf.SetGlobalTexture(samplerName, screenCopyID);
			cam.AddCommandBuffer(cameraEvent, buf);
		}
		
		void Cleanup()
		{
			foreach (var cam in cameras)
			{
				if (cam.Key)
				{
					cam.Key.RemoveCommandBuffer(cameraEvent, cam.Value);
				}
			}
			
			cameras.Clear();
		}
	}
}
