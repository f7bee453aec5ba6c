/*
 * A singleton that keeps a render-quality value and applies frame-rate and QualitySettings
 * changes. StartUp switches to High, which sets a 60 fps target for both Unity and GameFrame. It
 * then requests full-resolution textures, forced anisotropic filtering, 2x MSAA and no vsync.
 * Middle and Low only log, because resetRenderEffect changes settings for High alone.
 */
using UnityEngine;

namespace IxroLia
{
	public class RenderManager
	{

        public GameObject Scene_Middle;
        public GameObject Scene_low;

        private RenderQuality quality = RenderQuality.High;

        private static RenderManager _instance = null;
		private bool onBattleField = false;

        private RenderManager()
		{
			
		}

		/// <summary>
		/// Created lazily; the private constructor makes this the only way to get an instance.
		/// </summary>
		public static RenderManager getInstance()
		{
			if (_instance == null)
			{
				_instance = new RenderManager();
			}
			return _instance;
		}

        public void StartUp()
        {        
            SetUpDeviceInfo();
            SwitchRenderEffect(RenderQuality.High);
        }

        public void SwitchRenderEffect(RenderQuality quality)
        {
            switch (quality)
            {
                case RenderQuality.High:
                    HighRenderEffect(quality);
                    break;
                case RenderQuality.Middle:
                    MiddleRenderEffect(quality);
                    break;
                case RenderQuality.Low:
                    LowRenderEffect(quality);
                    break;
            }
        }

        void HighRenderEffect(RenderQuality quality)
        {
            Logger.Log("High qulity setting!");
            
            // Takes effect because resetRenderEffect sets vSyncCount to 0, and Unity ignores
            // targetFrameRate while vsync is on.
            Application.targetFrameRate = 60;
            GameFrame.MFFrameRate = 60;
            
            resetRenderEffect(quality);
        }

        void MiddleRenderEffect(RenderQuality quality)
        {
            Logger.Log("Middle qulity setting!");
            
            resetRenderEffect(quality);
        }

        void LowRenderEffect(RenderQuality quality)
        {
            Logger.Log("Low qulity setting!");

            resetRenderEffect(quality);
        }

        public void cacheRenderObject()
        {
           
        }


        private void resetRenderEffect(RenderQuality quality)
        {
	        if(quality == RenderQuality.High)
	        {
		        // A limit of 0 keeps the full-resolution mip level; 2 asks for 2x multisampling.
		        QualitySettings.masterTextureLimit = 0;
		        QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
		        QualitySettings.antiAliasing = 2;
		        QualitySettings.vSyncCount = 0;
	        }
        }

        

        public void SetUpDeviceInfo()
        {
         
        }

        public void SetMainLight(bool showShadow)
        {
           
        }

        public void SetShadowCenterPos(Vector3 pos)
        {

        }

        public void bindGrabTexture(Camera camera)
        {
            
        }

        public RenderQuality GetRenderQuality()
        {
            return quality;
        }


    }
}
