/*
 * Typed access to the top-level keys of `CPromoManager.SettingsJson`. Each getter calls `TryGet`,
 * which parses the whole JSON again on every call and returns the key's value as text. A string is
 * returned without its quotes; any other kind is returned as raw JSON. The getter then parses that
 * text into its type. For example, both {"speed":1.5} and {"speed":"1.5"} give 1.5 from
 * `FloatSetting`.
 */
using System.Globalization;
using System.Text.Json;
using UnityEngine;

namespace SolvoTix
{
    // Typed settings read from the settings JSON of the last promo reply; false when a key is absent or not of the type.
    [CSingleton(true)]
    public class COnlineSettings : CSingleton<COnlineSettings>
    {
        public bool FloatSetting(string pKey, out float pValue)
        {
            pValue = 0f;
            // The invariant culture makes "1.5" parse the same on every device locale; "1,5"
            // fails.
            return this.TryGet(pKey, out string text) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out pValue);
        }

        public bool IntSetting(string pKey, out int pValue)
        {
            pValue = 0;
            return this.TryGet(pKey, out string text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out pValue);
        }

        public bool StringSetting(string pKey, out string pValue)
        {
            return this.TryGet(pKey, out pValue);
        }

        public bool BoolSetting(string pKey, out bool pValue)
        {
            pValue = false;
            if (!this.TryGet(pKey, out string text))
            {
                return false;
            }

            // A number counts as false when it is 0 and true otherwise, so {"ads":1} gives true.
            // Any other text goes to `bool.TryParse`, so the JSON literal true also works.
            if (int.TryParse(text, out int number))
            {
                pValue = number != 0;
                return true;
            }

            return bool.TryParse(text, out pValue);
        }

        private bool TryGet(string pKey, out string pText)
        {
            pText = null;
            string json = CSingleton<CPromoManager>.Instance.SettingsJson;
            if (string.IsNullOrEmpty(json))
            {
                return false;
            }

            try
            {
                using (JsonDocument document = JsonDocument.Parse(json))
                {
                    // A root that is not an object, such as an array, and a null value are both
                    // treated as missing.
                    if (document.RootElement.ValueKind != JsonValueKind.Object || !document.RootElement.TryGetProperty(pKey, out JsonElement element)
                        || element.ValueKind == JsonValueKind.Null)
                    {
                        return false;
                    }

                    // A nested object or array comes back as its raw JSON text.
                    pText = element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
                    return true;
                }
            }
            catch (JsonException)
            {
                // Since the JSON is parsed on each call, malformed JSON logs this warning on every
                // lookup.
                Debug.LogWarning("COnlineSettings: bad settings JSON");
                return false;
            }
        }
    }
}
