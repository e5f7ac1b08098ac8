/*
 * Owns the persisted settings object plus a separate pending copy for edits: Init loads
 * Config/Graphics.json or writes defaults, applies everything and clones the result into
 * CurrentChanges, which stays null until then. ApplyChanges merges the pending copy into the live
 * data, notifies OnApply, saves and re-clones, while DiscardChanges only re-clones.
 */
using System;
using System.IO;
using UnityEngine;

namespace SolvoTix
{
	public class CSettings<TData> where TData : CSettingsWrapper<TData>, new()
	{
		private readonly string configFileName = "Graphics.json";

		private TData settingsData = new TData();

		public TData CurrentChanges { get; private set; }

		public TData SettingsData => settingsData;
		public event Action<TData> OnApply;
		
		public void Init()
		{
			this.TryLoadFromFile();
			this.ResetCurrentChanges();
		}

		public void ApplyChanges()
		{
			settingsData.Apply(CurrentChanges);

			OnApply?.Invoke(settingsData);
			this.SaveToFile();
			this.ResetCurrentChanges();
		}

		public void DiscardChanges()
		{
			this.ResetCurrentChanges();
		}

		public void LoadDefaults(CSettingsDataBase pDataSet)
		{
			settingsData.LoadDefaults(pDataSet);
			this.ResetCurrentChanges();
		}

		public void ResetCurrentChanges()
		{
			CurrentChanges.Clone(settingsData);
		}

		private string GetPathToConfigFile()
		{
			// Mobile platforms use the persistent data path; elsewhere the Config folder is
			// created under the application data folder.
			string path = Path.Combine(Application.isMobilePlatform ? Application.persistentDataPath : Application.dataPath, "Config");
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}

			path = Path.Combine(path, configFileName);

			return path;
		}

		public void InitDefaults(CSettingsDataBase pDataSet)
		{
			settingsData.LoadDefaults(pDataSet);
			this.SaveToFile();
		}

		public void InitDefaults()
		{
			settingsData.LoadAllDefaults();
			this.SaveToFile();
		}

		private void TryLoadFromFile()
		{
			string path = this.GetPathToConfigFile();
			if (File.Exists(path))
			{
				try
				{
					string dataJson = File.ReadAllText(path);
					TData  data     = JsonUtility.FromJson<TData>(dataJson);
					this.settingsData = data;
				}
				catch (Exception ex)
				{
					// The failed parse leaves settingsData as the freshly constructed instance, so
					// defaults are written into it and saved.
					InitDefaults();
					CDebug.LogError(ex);
				}
			}
			else
			{
				InitDefaults();
			}

			// Runs on every path, so after defaults each data set's Apply executes twice.
			settingsData.ApplyAll();
			this.CurrentChanges = new TData();
		}

		private void SaveToFile()
		{
			string path     = this.GetPathToConfigFile();
			string dataJson = JsonUtility.ToJson(this.settingsData);
			File.WriteAllText(path, dataJson);
		}

		
	}
}
