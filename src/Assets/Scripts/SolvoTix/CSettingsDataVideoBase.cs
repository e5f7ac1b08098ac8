/*
 * Video settings group whose fields are serialized and whose Apply pushes them into Unity's
 * QualitySettings and Screen, writing each value only when it differs from the current one.
 * LoadDefaults picks a preset from graphics memory and the last entry of the available
 * resolutions, and the shadow and light enums map to fixed tables of engine values.
 */
using System;
using UnityEngine;

namespace SolvoTix
{
	[Serializable]
	public class CSettingsDataVideoBase : CSettingsDataBase
	{
		public enum ETextureQuality
		{
			Low,
			Medium,
			Height,
			Ultra
		}

		public enum EOverallQuality
		{
			Low,
			Medium,
			Height,
			Ultra
		}

		public enum EShadowsQuality
		{
			None,
			Low,
			Medium,
			Height,
			Ultra
		}

		public enum ELightsQuality
		{
			None,
			Low,
			Medium,
			Height,
			Ultra
		}

		public bool                 FullScreen;
		public bool                 VerticalSync;
		public int                  Width;
		public int                  Height;
		public ETextureQuality      Texture;
		public ELightsQuality       Lights;
		public AnisotropicFiltering AnisotropicFiltering;
		public EShadowsQuality      Shadows;
		public EOverallQuality      QualityLevel;
		/// <summary>
		/// Invoked after each resolution change made by Apply; as a reference field it is copied
		/// along by Clone.
		/// </summary>
		public Action OnResolutionChange;

		public override void Apply()
		{
			base.Apply();

			// Quality level goes first because switching levels loads that level's own engine
			// settings, which the assignments below then override. The enum value is used directly
			// as the level index, so Height means index 2.
			if (QualityLevel != (EOverallQuality) QualitySettings.GetQualityLevel())
			{
				QualitySettings.SetQualityLevel((int) QualityLevel);
			}

			int vSync = this.VerticalSync ? 1 : 0;
			if (QualitySettings.vSyncCount != vSync)
			{
				QualitySettings.vSyncCount = vSync;
			}

			// Inverts the enum into mip levels skipped: with four names, Ultra (3) gives 4 - 3 - 1
			// = 0, full-size textures, and Low (0) gives 3.
			int masterTextureLimit = System.Enum.GetNames(typeof(ETextureQuality)).Length - (int) Texture - 1;
			if (QualitySettings.masterTextureLimit != masterTextureLimit)
			{
				QualitySettings.masterTextureLimit = masterTextureLimit;
			}

			if (QualitySettings.anisotropicFiltering != AnisotropicFiltering)
			{
				QualitySettings.anisotropicFiltering = AnisotropicFiltering;
			}


			// Width, Height and FullScreen are compared together, so a change in any one
			// re-applies all three.
			if (Screen.width != Width || Screen.height != Height || Screen.fullScreen != FullScreen)
			{
				SetScreenResolution(Width, Height, FullScreen);
			}

			AppyLightsQuality(this.Lights);
			AppyShadowsQuality(this.Shadows);
		}

		public void SetAnisotropicFiltering(bool pValue)
		{
			AnisotropicFiltering = pValue ? AnisotropicFiltering.ForceEnable : AnisotropicFiltering.Disable;
		}

		public void SetResolution(int pWidth, int pHeight)
		{
			this.Width  = pWidth;
			this.Height = pHeight;
		}

		public override void LoadDefaults()
		{
			QualityLevel = EOverallQuality.Height;
			// graphicsMemorySize is in megabytes; above 1900 every option goes to Ultra, otherwise
			// textures stay at Height and shadows and lights drop to Medium. Anisotropic filtering
			// is forced on in both branches.
			if (SystemInfo.graphicsMemorySize > 1900)
			{
				Texture = ETextureQuality.Ultra;
				Shadows = EShadowsQuality.Ultra;
				Lights  = ELightsQuality.Ultra;
				SetAnisotropicFiltering(true);
			}
			else
			{
				Texture = ETextureQuality.Height;
				Shadows = EShadowsQuality.Medium;
				Lights  = ELightsQuality.Medium;
				SetAnisotropicFiltering(true);
			}

			VerticalSync = false;
			FullScreen   = true;
			SetDefaultResolution();
		}

		private void SetScreenResolution(int pWidth, int pHeight, bool pFullScreen)
		{
			Screen.SetResolution(pWidth, pHeight, pFullScreen);
			PlayerPrefs.Save();
			if (OnResolutionChange != null)
			{
				OnResolutionChange.Invoke();
			}
		}

		private void SetDefaultResolution()
		{
			var resolutions = CUtils.GetAvalibleResolutions();
			// Takes the last entry of the list, so the list must hold at least one resolution.
			SetResolution(resolutions[resolutions.Count - 1].width, resolutions[resolutions.Count - 1].height);
		}

		private void AppyShadowsQuality(EShadowsQuality pQuality)
		{
			// Medium and Height differ only in shadow map resolution, and Ultra doubles the
			// distance to 200; a value matching no member, such as a stray integer from a loaded
			// file, throws.
			switch (pQuality)
			{
				case EShadowsQuality.None:
					QualitySettings.shadows           = ShadowQuality.Disable;
					QualitySettings.shadowDistance    = 0;
					QualitySettings.shadowCascades    = 0;
					QualitySettings.shadowResolution = ShadowResolution.Low;
					break;
				case EShadowsQuality.Low:
					QualitySettings.shadows           = ShadowQuality.All;
					QualitySettings.shadowDistance    = 50;
					QualitySettings.shadowCascades    = 0;
					QualitySettings.shadowResolution = ShadowResolution.Low;
					break;
				case EShadowsQuality.Medium:
					QualitySettings.shadows           = ShadowQuality.All;
					QualitySettings.shadowDistance    = 100;
					QualitySettings.shadowCascades    = 4;
					QualitySettings.shadowResolution = ShadowResolution.Low;
					break;
				case EShadowsQuality.Height:
					QualitySettings.shadows           = ShadowQuality.All;
					QualitySettings.shadowDistance    = 100;
					QualitySettings.shadowCascades    = 4;
					QualitySettings.shadowResolution = ShadowResolution.Medium;
					break;
				case EShadowsQuality.Ultra:
					QualitySettings.shadows           = ShadowQuality.All;
					QualitySettings.shadowDistance    = 200;
					QualitySettings.shadowCascades    = 4;
					QualitySettings.shadowResolution = ShadowResolution.Medium;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private void AppyLightsQuality(ELightsQuality pQuality)
		{
			switch (pQuality)
			{
				case ELightsQuality.None:
					QualitySettings.pixelLightCount = 0;
					break;
				case ELightsQuality.Low:
					QualitySettings.pixelLightCount = 2;
					break;
				case ELightsQuality.Medium:
					QualitySettings.pixelLightCount = 5;
					break;
				case ELightsQuality.Height:
					QualitySettings.pixelLightCount = 10;
					break;
				case ELightsQuality.Ultra:
					QualitySettings.pixelLightCount = 15;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
