/*
 * Static pass-throughs to Unity PlayerPrefs, where only the bool pair adds logic. CSolvoTix builds
 * the store page address by appending Application.identifier to a fixed prefix.
 */
using UnityEngine;

namespace SolvoTix
{
    // PlayerPrefs with bools (stored as int 0/1).
    public static class CPlayerPrefsX
    {
        /// <summary>
        /// Any nonzero stored int reads as true, such as 2 or -1; a missing key yields pDefault by
        /// way of 1 or 0.
        /// </summary>
        public static bool GetBool(string pKey, bool pDefault = false) => PlayerPrefs.GetInt(pKey, pDefault ? 1 : 0) != 0;
        public static void SetBool(string pKey, bool pValue) => PlayerPrefs.SetInt(pKey, pValue ? 1 : 0);
        public static int GetInt(string pKey, int pDefault = 0) => PlayerPrefs.GetInt(pKey, pDefault);
        public static void SetInt(string pKey, int pValue) => PlayerPrefs.SetInt(pKey, pValue);
        public static float GetFloat(string pKey, float pDefault = 0f) => PlayerPrefs.GetFloat(pKey, pDefault);
        public static void SetFloat(string pKey, float pValue) => PlayerPrefs.SetFloat(pKey, pValue);
        public static string GetString(string pKey, string pDefault = "") => PlayerPrefs.GetString(pKey, pDefault);
        public static void SetString(string pKey, string pValue) => PlayerPrefs.SetString(pKey, pValue);
        public static bool HasKey(string pKey) => PlayerPrefs.HasKey(pKey);
        public static void DeleteKey(string pKey) => PlayerPrefs.DeleteKey(pKey);
        /// <summary>
        /// Writes pending changes to disk; the setters alone keep them in memory until this runs or
        /// Unity saves on quit.
        /// </summary>
        public static void Save() => PlayerPrefs.Save();
    }

    public static class CSolvoTix
    {
        // Store page of this app.
        public static string GetGooglePlayURL() => "https://play.google.com/store/apps/details?id=" + Application.identifier;
    }
}
