/*
 * Lets a component select a custom audio curve from an enum in the Inspector and hands it to the
 * audio base as an int.
 */
using UnityEngine;
using SolvoTix.Audio;

namespace ZombieKiller
{
    public class CCustomAudioCurveId: CCustomAudioCurveIdBase
    {
		[SerializeField]
		private ECustomCurveId id;


		#region OVERRIDES
		public override int GetCurveId ()
		{
			return (int)id;
		}
		#endregion
    }

	/// <summary>
	/// None is 0, the value a new component starts with.
	/// </summary>
	public enum ECustomCurveId
	{
		None,
        GunShotSoundAttenuationCurve,
        FootstepsAttenuationCurve,
	}
}
