// Stand-in for the phone's share sheet: prints what would be shared.
using System.IO;
using UnityEngine;

public class SocialConnector
{
	public static void Share(string text, string url, string textureUrl)
	{
		Debug.Log("Share: " + text + " | " + url + " | " + textureUrl + (File.Exists(textureUrl) ? " (image exists)" : " (no image)"));
	}
}
