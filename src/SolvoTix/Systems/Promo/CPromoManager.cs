/*
 * Runs the promo refresh and the install-reward cycle. `RefreshInfo` starts the `Refresh`
 * coroutine, which downloads the reply and parses it with the parser set through
 * `SetResponseParser`. After a good parse, the coroutine replaces the app list and settings, then
 * picks the first app that is neither rewarded nor installed and loads its image. The callback
 * runs whether or not the refresh succeeded. The reward flow runs in order: `SetAppInstalling`
 * stores the chosen bundle id, `AppInstallFinished` reports when it is installed and not yet
 * rewarded, and `SetPlayerRewarded` marks it rewarded and clears the pending id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace SolvoTix
{
    // Cross-promotion: downloads the promo XML from promoUrl, keeps its apps and settings JSON, picks the app to promote
    // and tracks its install and reward in PlayerPrefs.
    [CSingleton("Singletons/CPromoManager", true)]
    public class CPromoManager : CSingleton<CPromoManager>
    {
        /// <summary>
        /// This is what a parser returns: the apps in list order and an optional settings JSON.
        /// </summary>
        public class Response
        {
            public interface Parser
            {
                Response ParseResponse(string response);
            }

            public class AppInfo
            {
                public readonly string name, bundleId, url, urlMoreGames, imageUrl;

                public AppInfo(string pName, string pBundleId, string pUrl, string pUrlMoreGames, string pImageUrl)
                {
                    this.name = pName;
                    this.bundleId = pBundleId;
                    this.url = pUrl;
                    this.urlMoreGames = pUrlMoreGames;
                    this.imageUrl = pImageUrl;
                }
            }

            public List<AppInfo> appInfos = new List<AppInfo>();
            public string settingsJson;
        }

        /// <summary>
        /// Pairs an app with its downloaded image. `Image` is null when the app has no image URL or
        /// the download failed.
        /// </summary>
        public class AppInfo
        {
            public AppInfo(Response.AppInfo pInfo, Texture2D pImage)
            {
                this.Info = pInfo;
                this.Image = pImage;
            }

            public Response.AppInfo Info { get; }
            public string Name { get { return this.Info.name; } }
            public Texture2D Image { get; }
        }

        private const string C_INSTALLING_KEY = "Promo.Installing";
        /// <summary>
        /// The bundle id is appended to this prefix, so each app gets its own reward flag.
        /// </summary>
        private const string C_REWARDED_KEY = "Promo.Rewarded.";

        [SerializeField]
        private string promoUrl = string.Empty;

        private Response.Parser parser;
        private List<Response.AppInfo> appInfos = new List<Response.AppInfo>();

        public AppInfo PromoAppInfo { get; private set; }

        /// <summary>
        /// This is empty until a good refresh; failed refreshes keep the previous value.
        /// `COnlineSettings` reads it.
        /// </summary>
        public string SettingsJson { get; private set; } = string.Empty;

        public string MoreGamesAppInfo
        {
            get
            {
                // The chosen app's link is preferred; otherwise the first app in the list that has
                // one is used, and empty is returned if none do.
                if (this.PromoAppInfo != null && !string.IsNullOrEmpty(this.PromoAppInfo.Info.urlMoreGames))
                {
                    return this.PromoAppInfo.Info.urlMoreGames;
                }

                foreach (Response.AppInfo app in this.appInfos)
                {
                    if (!string.IsNullOrEmpty(app.urlMoreGames))
                    {
                        return app.urlMoreGames;
                    }
                }

                return string.Empty;
            }
        }

        public void SetResponseParser(Response.Parser pParser)
        {
            this.parser = pParser;
        }

        public void RefreshInfo(Action pOnFinished)
        {
            this.StartCoroutine(this.Refresh(pOnFinished));
        }

        public void SetAppInstalling()
        {
            if (this.PromoAppInfo != null)
            {
                // Only one pending install is tracked, and a later call overwrites it.
                PlayerPrefs.SetString(C_INSTALLING_KEY, this.PromoAppInfo.Info.bundleId);
                PlayerPrefs.Save();
            }
        }

        public bool AppInstallFinished()
        {
            string bundleId = PlayerPrefs.GetString(C_INSTALLING_KEY, string.Empty);
            // Off Android this is always false, because `IsAppInstalled` returns false there.
            return bundleId.Length > 0 && !IsRewarded(bundleId) && IsAppInstalled(bundleId);
        }

        public void SetPlayerRewarded()
        {
            string bundleId = PlayerPrefs.GetString(C_INSTALLING_KEY, string.Empty);
            if (bundleId.Length == 0)
            {
                return;
            }

            PlayerPrefs.SetInt(C_REWARDED_KEY + bundleId, 1);
            PlayerPrefs.DeleteKey(C_INSTALLING_KEY);
            PlayerPrefs.Save();
            // The chosen app is cleared only if it is the one just rewarded; the next refresh
            // skips it through `IsRewarded`.
            if (this.PromoAppInfo != null && this.PromoAppInfo.Info.bundleId == bundleId)
            {
                this.PromoAppInfo = null;
            }
        }

        private IEnumerator Refresh(Action pOnFinished)
        {
            string text = null;
            if (string.IsNullOrEmpty(this.promoUrl))
            {
                Debug.LogWarning("CPromoManager: no promo URL set");
            }
            else
            {
                using (UnityWebRequest request = UnityWebRequest.Get(this.promoUrl))
                {
                    yield return request.SendWebRequest();
                    if (string.IsNullOrEmpty(request.error))
                    {
                        text = request.downloadHandler.text;
                    }
                    else
                    {
                        Debug.LogWarning("CPromoManager: " + request.error);
                    }
                }
            }

            // A missing URL, a failed download or a missing parser leaves `response` null, so the
            // old apps and settings stay.
            Response response = text != null && this.parser != null ? this.parser.ParseResponse(text) : null;
            if (text != null && response == null)
            {
                Debug.LogWarning("CPromoManager: bad promo reply");
            }

            if (response != null)
            {
                this.appInfos = response.appInfos;
                this.SettingsJson = response.settingsJson ?? string.Empty;
                // The chosen app is reset before the search, so it stays null when every app is
                // filtered out.
                this.PromoAppInfo = null;
                foreach (Response.AppInfo app in this.appInfos)
                {
                    if (IsRewarded(app.bundleId) || IsAppInstalled(app.bundleId))
                    {
                        continue;
                    }

                    Texture2D image = null;
                    if (!string.IsNullOrEmpty(app.imageUrl))
                    {
                        using (UnityWebRequest request = UnityWebRequestTexture.GetTexture(app.imageUrl))
                        {
                            // At most one image is downloaded per refresh, for the chosen app
                            // only. If it fails, the app is still chosen with a null image.
                            yield return request.SendWebRequest();
                            if (string.IsNullOrEmpty(request.error))
                            {
                                image = DownloadHandlerTexture.GetContent(request);
                            }
                        }
                    }

                    this.PromoAppInfo = new AppInfo(app, image);
                    break;
                }
            }

            // This is reached on every path, including a missing URL and a failed download or
            // parse.
            if (pOnFinished != null)
            {
                pOnFinished();
            }
        }

        private static bool IsRewarded(string pBundleId)
        {
            // An app counts as rewarded only when its stored flag is exactly 1; missing keys read
            // as 0.
            return PlayerPrefs.GetInt(C_REWARDED_KEY + pBundleId, 0) == 1;
        }

        private static bool IsAppInstalled(string pBundleId)
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return false;
            }

            try
            {
                // An app counts as installed when Android's package manager gives it a launch
                // intent. An app without a launch intent, or any exception thrown through the Java
                // bridge, counts as not installed.
                AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager");
                return packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", pBundleId) != null;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
