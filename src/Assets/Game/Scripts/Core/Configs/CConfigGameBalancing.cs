/*
 * Scriptable singleton asset for game balancing. Besides the help-box field it holds one integer,
 * test, which defaults to -1.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
	[CAssetPath("CConfigGameBalancing")]
	public class CConfigGameBalancing : CScriptableSingleton<CConfigGameBalancing>
	{
		[HelpBox("Pro plnou funkčnost je potřeba mít spuštěnou hru v editoru.", HelpBoxAttribute.EMessageType.Info)]
		public float helpBox;

        [Header("Game Balancing")]
        public int test = -1;
		#region Player stats




		#endregion

		#region Weapon attributes



		#endregion
	}
}
