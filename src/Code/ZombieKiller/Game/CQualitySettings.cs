using UnityEngine;

namespace ZombieKiller
{
	public class CQualitySettings
	{
		/// <summary>
		/// Zpomaluje po upravě hodnoty, proto nelze použít obesin Seter..
		/// </summary>
		public void SetQuality(int pQuality)
		{
			// Every level currently sets the target frame rate to -1, the platform default.
			QualitySettings.SetQualityLevel(pQuality);
			switch (pQuality)
			{
				case 0:
					Application.targetFrameRate = -1;
					break;
				case 1:
					Application.targetFrameRate = -1;
					break;
				case 2:
					Application.targetFrameRate = -1;
					break;
				default:
					Application.targetFrameRate = -1;
					break;
			}

		}
	}
}
