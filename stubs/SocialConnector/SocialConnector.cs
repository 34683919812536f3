/*
 * Stand-in for the SocialConnector plugin, which hands text, a URL and an image to the OS share
 * sheet. Not the plugin and no share sheet: it logs what the sheet would get.
 */
using System.IO;
using UnityEngine;

namespace SocialConnector
{
    public static class SocialConnector
    {
        public static void Share(string text, string url, string imagePath)
        {
            string image = string.IsNullOrEmpty(imagePath) ? "none"
                : File.Exists(imagePath) ? imagePath
                : imagePath + " (missing)";
            Engine.Log("[Share] text: " + text + " | url: " + url + " | image: " + image);
        }
    }
}
