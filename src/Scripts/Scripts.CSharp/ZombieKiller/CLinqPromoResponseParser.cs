/*
 * Turns an XML promo response string into a CPromoManager.Response that holds a list of app
 * entries and a settings string. The text is read through an XmlReader with DTD processing
 * prohibited and no resolver, loaded into an XDocument, and then walked from the xml root to its
 * list of app elements. A missing root or list, an app without a bundleid, or any exception during
 * parsing makes the whole result null rather than partial. Child values are read through a helper
 * that trims their text and falls back to a default.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using SolvoTix;
using System.Collections.Generic;

namespace ZombieKiller
{
    public class CLinqPromoResponseParser : CPromoManager.Response.Parser
    {
        public CPromoManager.Response ParseResponse(string response)
        {
            try
            {
                if ( string.IsNullOrEmpty(response) )
                {
                    return null;
                }

                CPromoManager.Response result = new CPromoManager.Response();

                XDocument doc;
                // DTDs are prohibited and no resolver is set, so a document that contains a
                // DOCTYPE makes Load throw, and the catch below turns that into null.
                XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using ( XmlReader reader = XmlReader.Create(new StringReader(response), readerSettings) )
                {
                    doc = XDocument.Load(reader);
                }


                //Parse root
                XElement elXML = doc.Element("xml");
                if ( elXML == null )
                {
                    return null;
                }


                //Parse list
                XElement elList = elXML.Element("list");
                if ( elList == null )
                {
                    return null;
                }

                IEnumerable<XElement> elApps = elList.Elements("app");
                if ( elApps == null )
                {
                    return null;
                }

                // An empty list gives a Response with no app infos that still carries its settings
                // value.
                foreach ( XElement elApp in elApps )
                {
                    string name = XElementChildStringValue(elApp, "name", string.Empty);
                    string id = XElementChildStringValue(elApp, "bundleid", string.Empty);
                    string url = XElementChildStringValue(elApp, "url", string.Empty);
                    string urlMoreGames = XElementChildStringValue(elApp, "urlMoreGames", string.Empty );
                    string image = XElementChildStringValue(elApp, "image", string.Empty);
                    // One app without a bundleid throws away the whole response, including apps
                    // already added to result.
                    if ( string.IsNullOrEmpty(id) )
                    {
                        return null;
                    }

                    result.appInfos.Add(new CPromoManager.Response.AppInfo(name, id, url, urlMoreGames, image));
                }


                //Parse settings
                result.settingsJson = XElementChildStringValue(elXML, "settings", string.Empty);


                // settingsJson is read from a settings child of the xml root, not of list, and is
                // an empty string when that child is missing or empty.
                return result;
            }

            catch ( Exception )
            {
                return null;
            }
        }

        /// <summary>
        /// Returns def when the child is missing or its text is empty, and the trimmed text
        /// otherwise. For example, "  abc " gives "abc", while "   " is not empty before trimming
        /// and so gives an empty string rather than def.
        /// </summary>
        private string XElementChildStringValue(XElement xel, string childName, string def)
        {
            XElement el = xel.Element(childName);
            if ( el == null )
            {
                return def;
            }

            if ( string.IsNullOrEmpty(el.Value) )
            {
                return def;
            }

            return el.Value.Trim();
        }
    }
}
