using System;
using System.Net;
using System.IO;

namespace Core
{
    public class CUpdater
    {
        /// <summary>
        /// The default Url that points to Beta Updates.
        /// </summary>
        public static String UpdaterUrl = "http://scripteditor.beta.example/currentversion.txt";

        /// <summary>
        /// Returns the text served at the update Url
        /// </summary>
        /// <returns></returns>
        public static string WhatIsTheLatestVersion()
        {
            // The request fails with a WebException after five seconds instead of hanging the
            // caller; network and HTTP errors are not caught here and reach the caller.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(UpdaterUrl);
            request.Timeout = 5000;
            
            using (WebResponse response = request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            using (StreamReader reader = new StreamReader(stream))
            {
                // The whole body comes back untrimmed, so a trailing newline stays part of the
                // version text.
                return reader.ReadToEnd();
            }
        }
    }
}
