using UnityEngine;
using System.IO;

/// <summary>
/// Values shared by the game's scenes: the debug switch, the tick clock and the trophy flags,
/// which are kept in a file under Application.persistentDataPath.
/// </summary>
public class AppDefine
{
	public static readonly bool DEBUG_LOG = false;
	/// <summary>
	/// Advanced by one for every 0.1 s of game time, at most one a call to Update.
	/// </summary>
	public static int tick;
	/// <summary>
	/// Trophy flags, 1 when owned. Index n-1 holds trophy n.
	/// </summary>
	public static int[] getAlbums;
	static float tickTime;

	static string DataPath
	{
		get { return Application.persistentDataPath + "/" + "albums.txt"; }
	}

	public static void Init()
	{
		getAlbums = new int[28];
	}

	public static void Start()
	{
		tickTime = Time.time;
	}

	public static void Update()
	{
		// The margin keeps float rounding from stretching a tick to an extra frame.
		if(Time.time - tickTime >= 0.1f - 0.0001f) {
			tickTime += 0.1f;
			tick++;
		}
	}

	public static void saveData()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(DataPath, string.Join(",", getAlbums));
	}

	/// <summary>
	/// No file leaves every flag at zero.
	/// </summary>
	public static void loadData()
	{
		if(!File.Exists(DataPath))	return;
		string[] values = File.ReadAllText(DataPath).Split(',');
		for(int i=0; i<getAlbums.Length && i<values.Length; i++) {
			getAlbums[i] = int.Parse(values[i]);
		}
	}
}
