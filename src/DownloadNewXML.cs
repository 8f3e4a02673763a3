/*
 * On Start, when the device reports any network, downloads an XML settings document from url and
 * copies the values under /Settings into PlayerPrefs for later reads. Numeric values are parsed as
 * floats and stored only when they parse; the others are stored as raw text. After all keys are
 * set, the root's version attribute is sent as an analytics event and PlayerPrefs is saved once.
 * Any exception, such as a missing node, stops the remaining reads and is reported as an analytics
 * event instead.
 */
using UnityEngine;
using System.Xml;
using AtomAnalyticsSystem;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System;
using System.Net.Sockets;
using System.Globalization;

public class DownloadNewXML : MonoBehaviour {

    public string url = "https://config.example/panda/pandaxml2.xml";

    void Start ()
    {
        if (IsInternetOn())
        {
            getVarsFromNetForAndroid();
        }
    }

    private bool IsInternetOn()
    {
        // NotReachable is the only case that skips the download; reachability says nothing about
        // whether url itself answers, and a failed request is left to the catch below.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        else{
            return true;
        }
    }

    void getVarsFromNetForAndroid() {
        // code for android
        try
        {
            XmlDocument xmldoc = new XmlDocument();
            // The download and parse run synchronously inside Start, so the frame waits for them.
            using (XmlReader reader = XmlReader.Create(url))
            {
                xmldoc.Load(reader);
            }

            // A missing node gives null here, and reading InnerText then throws into the catch,
            // leaving this key and every later key unwritten.
            XmlNode parentNode = xmldoc.DocumentElement.SelectSingleNode("/Settings/initialVelocity");

            string val = parentNode.InnerText;
            
            float resultFloat;
            // An unparsable value leaves the stored key unchanged. A dot is the decimal separator
            // whatever the current culture.
            bool isParsable = Single.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out resultFloat);

            if (isParsable)
            {
                PlayerPrefs.SetFloat("initialVelocity", resultFloat);
            }

            parentNode = xmldoc.DocumentElement.SelectSingleNode("/Settings/maxVelocity");
            val = parentNode.InnerText;
            isParsable = Single.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out resultFloat);

            if (isParsable)
            {
                PlayerPrefs.SetFloat("maxVelocity", resultFloat);
            }

            parentNode = xmldoc.DocumentElement.SelectSingleNode("/Settings/isTiered");
            val = parentNode.InnerText;
            // Stored verbatim with no parsing, so any text the document holds ends up under this
            // key.
            PlayerPrefs.SetString("isTiered", val);

            parentNode = xmldoc.DocumentElement.SelectSingleNode("/Settings/acceleration");
            val = parentNode.InnerText;

            isParsable = Single.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out resultFloat);
            if (isParsable)
            {
                PlayerPrefs.SetFloat("acceleration", resultFloat);
            }

            parentNode = xmldoc.DocumentElement.SelectSingleNode("/Settings/initialPandaColor");
            val = parentNode.InnerText;
            // Colors are stored as plain strings, exactly as written in the document.
            PlayerPrefs.SetString("initialPandaColor", val);
            
            parentNode = xmldoc.DocumentElement.SelectSingleNode("/Settings/initialObstacleColor");
            val = parentNode.InnerText;
            PlayerPrefs.SetString("initialObstacleColor", val);

            parentNode = xmldoc.DocumentElement.SelectSingleNode("/Settings/minObstacleHeight");
            val = parentNode.InnerText;
            isParsable = Single.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out resultFloat);
            if (isParsable)
            {
                PlayerPrefs.SetFloat("minObstacleHeight", resultFloat);
            }

            parentNode = xmldoc.DocumentElement.SelectSingleNode("/Settings/maxObstacleHeight");
            val = parentNode.InnerText;
            isParsable = Single.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out resultFloat);
            if (isParsable)
            {
                PlayerPrefs.SetFloat("maxObstacleHeight", resultFloat);
            }

            parentNode = xmldoc.DocumentElement.SelectSingleNode("/Settings/minGapHeight");
            val = parentNode.InnerText;
            isParsable = Single.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out resultFloat);
            if (isParsable)
            {
                PlayerPrefs.SetFloat("minGapHeight", resultFloat);
            }

            parentNode = xmldoc.DocumentElement.SelectSingleNode("/Settings/maxGapHeight");
            val = parentNode.InnerText;
            isParsable = Single.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out resultFloat);
            if (isParsable)
            {
                PlayerPrefs.SetFloat("maxGapHeight", resultFloat);
            }

            // The version comes from an attribute of the root Settings element; if that attribute
            // is absent, the lookup throws and Save is skipped.
            parentNode = xmldoc.DocumentElement.SelectSingleNode("/Settings");
            val = parentNode.Attributes["version"].InnerText;
            AtomAnalytics.SendCustomEvent("V", val);

            // A single save after all keys are set, so a failure earlier never reaches this line.
            PlayerPrefs.Save();

        }
        catch(Exception ex)
        {
            // The full exception text, stack trace included, becomes the event value.
            AtomAnalytics.SendCustomEvent("E", ex.ToString());
        }

    }
    
}
