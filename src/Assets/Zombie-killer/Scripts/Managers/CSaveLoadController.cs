/*
 * Reads and writes a player's progress as a binary file under Application.persistentDataPath,
 * using /save.dat when no name is given. Saving first checks free disk space, then lets
 * CPlayerData.WriteToBinaryWriter lay out the fields. Loading hands a BinaryReader to
 * CSaveVersionConvertor, which turns the file into the latest string form and then into a
 * CPlayerData. ResetGameData destroys the listed singleton objects, deletes the save and the whole
 * persistent-data directory, clears PlayerPrefs, reloads game data and loads the main menu scene.
 */
using EasyMobile;
using System;
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using SolvoTix;

#pragma warning disable 618

namespace ZombieKiller
{
    public class CSaveLoadController
    {
        /// <summary>
        /// Appended directly to Application.persistentDataPath with no separator, so this and any
        /// caller-supplied name must begin with '/'.
        /// </summary>
        private const string C_SAVE_DATA_FILE_DEFAULT = "/save.dat";
        /// <summary>
        /// Free-space threshold of 3000 bytes; the checks below pass only when available space is
        /// strictly greater.
        /// </summary>
        private const int MIN_DISK_SPACE_REQUIRED_BYTES = 3 * 1000;

        public CSaveLoadController()
        {

        }

        /// <summary>
        /// Returns null when the file does not exist, so callers must handle a missing save.
        /// </summary>
        public CPlayerData LoadData(string pFileName = null)
        {
            string fileName = pFileName;
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = C_SAVE_DATA_FILE_DEFAULT;
            }

            CPlayerData playerData = VersionedLoadDatFromFile(fileName);
            
            return playerData;
        }

        public void SaveData(CPlayerData pPlayerData, string pFileName = null)
        {
            // A failed check logs and returns without writing, so any existing file stays as it
            // was.
            if (!IsEnoughSpaceOnDisk())
            {
                Debug.LogError("@ Not enough space on disk!");
                return;
            }

            string fileName = pFileName;
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = C_SAVE_DATA_FILE_DEFAULT;
            }
                        
            VersionedSaveDataToFile(fileName, pPlayerData);
        }

        public static void DeleteSave()
        {
            bool fileExists = File.Exists(Application.persistentDataPath + C_SAVE_DATA_FILE_DEFAULT);
            if (fileExists)
            {
                File.Delete(Application.persistentDataPath + C_SAVE_DATA_FILE_DEFAULT);
            }
            else
            {
                Debug.Log("@ No save created yet.");
            }

            // The recursive delete removes everything under persistentDataPath, not just the save
            // file, and runs whether or not the file existed.
            bool appPathExists = Directory.Exists(Application.persistentDataPath);

            if (appPathExists)
            {
                Directory.Delete(Application.persistentDataPath, true);
            }
            else
            {
                Debug.Log("@ No directory " + Application.persistentDataPath + " exists.");
            }
        }

        public static void ResetGameData()
        {
            // Object.Destroy takes effect only at the end of the frame, so the objects destroyed
            // here stay usable for the remaining calls in this method.
            DestroyAllSingletons();

            DeleteSave();
            PlayerPrefs.DeleteAll();

            // Runs only after both the save file and all PlayerPrefs are gone.
            CSingleton<CZombieKiller>.Instance.ReloadDataGame();
            SceneManager.LoadScene(CScriptableSingleton<CConfigGame>.Instance.mainMenuSceneName);
        }

        private bool IsEnoughSpaceOnDisk()
        {
            // On mobile the free space of the persistent-data directory is read through Android's
            // StatFs with a Java call.
            if (CSingleton<CZombieKiller>.Instance.IsMobilePlatform())
            {
                AndroidJavaObject objStatFs = new AndroidJavaObject("android.os.StatFs", Application.persistentDataPath);
                long bytesAvailable = objStatFs.Call<long>("getAvailableBytes");
                Debug.Log("@ disk space [Bytes]: " + bytesAvailable);

                if (bytesAvailable > MIN_DISK_SPACE_REQUIRED_BYTES) return true;

                return false;
            }
            else if (Application.platform == RuntimePlatform.WindowsPlayer)
            {
                ulong FreeBytesAvailable;
                ulong TotalNumberOfBytes;
                ulong TotalNumberOfFreeBytes;

                // On Windows the free space of the C:\ root is queried; a failed call logs the
                // Win32 error and counts as not enough space.
                if (!GetDiskFreeSpaceEx(@"C:\", 
                    out FreeBytesAvailable, 
                    out TotalNumberOfBytes, 
                    out TotalNumberOfFreeBytes))
                {
                    Debug.Log("@ Free disk error occurred: " + Marshal.GetExceptionForHR(Marshal.GetLastWin32Error()).Message);
                    return false;
                }

                if (FreeBytesAvailable > MIN_DISK_SPACE_REQUIRED_BYTES) return true;

                return false;
            }

            // Any other platform skips the check and always allows saving.
            return true;
        }

        private static void DestroyAllSingletons()
        {
            UnityEngine.Object.Destroy(CPromoManager.Instance.gameObject);
            UnityEngine.Object.Destroy(COnlineSettings.Instance.gameObject);
            UnityEngine.Object.Destroy(CGoogleAnalyticsZK.Instance.gameObject);
            UnityEngine.Object.Destroy(CSingleton<CZombieKiller>.Instance.gameObject);
            UnityEngine.Object.Destroy(CTranslation.Instance.gameObject);
        }

        /// <summary>
        /// SetLastError = true is what lets Marshal.GetLastWin32Error report the failure reason in
        /// IsEnoughSpaceOnDisk.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool GetDiskFreeSpaceEx(string lpDirectoryName, out ulong lpFreeBytesAvailable,
                                              out ulong lpTotalNumberOfBytes, out ulong
                                              lpTotalNumberOfFreeBytes);

        private CPlayerData VersionedLoadDatFromFile(string pFileName)
        {
            if (File.Exists(Application.persistentDataPath + pFileName))
            {
                FileStream fileStream = new FileStream(Application.persistentDataPath + pFileName, FileMode.Open);
                BinaryReader binaryReader = new BinaryReader(fileStream);

                // Conversion runs before building CPlayerData, so an older layout is first turned
                // into the latest string form.
                string[] playerDataStringForm = CSaveVersionConvertor.ConvertToLatestVersionStringForm(binaryReader);

                CPlayerData playerData = CSaveVersionConvertor.GetPlayerDataFromStringForm(playerDataStringForm);

                fileStream.Close();
                binaryReader.Close();

                return playerData;
            }

            return null;
        }

        private void VersionedSaveDataToFile(string pFileName, CPlayerData pPlayerData)
        {
            // FileMode.Create truncates an existing file, so each save fully replaces the previous
            // one.
            FileStream fileStream = new FileStream(Application.persistentDataPath + pFileName, FileMode.Create);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);

            pPlayerData.WriteToBinaryWriter(binaryWriter);

            fileStream.Close();
            binaryWriter.Close();
        }        
    }
}
