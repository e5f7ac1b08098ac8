/*
 * Holds the settings groups of one settings object and runs Apply or LoadDefaults across them; the
 * subclass supplies the groups and decides how Apply merges and Clone copies.
 */
using System;
using UnityEngine;

namespace SolvoTix
{
	[Serializable]
	public abstract class CSettingsWrapper<TClass> where TClass : CSettingsWrapper<TClass>
	{
		protected CSettingsDataBase[] settingsDataBases;

		protected CSettingsWrapper()
		{
			// Calls the abstract override before the subclass constructor body runs, so it may
			// rely only on the subclass's field initializers.
			settingsDataBases = GetDataSets();
		}

		public void ApplyAll()
		{
			for (int i = 0; i < settingsDataBases.Length; i++)
			{
				settingsDataBases[i].Apply();
			}
		}

		public void LoadDefaults(CSettingsDataBase pCurrentSettings)
		{
			pCurrentSettings.LoadDefaults();
			pCurrentSettings.Apply();
		}

		public void LoadAllDefaults()
		{
			for (int i = 0; i < settingsDataBases.Length; i++)
			{
				settingsDataBases[i].LoadDefaults();
				settingsDataBases[i].Apply();
			}
			Debug.Log("Load & Save");
		}

		protected abstract CSettingsDataBase[] GetDataSets();

		public abstract void Apply(TClass pCurrentSettings);
		public abstract void Clone(TClass pFrom);
	}
}
