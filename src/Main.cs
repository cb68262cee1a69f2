using System.Collections.Generic;
using System.IO;
using GameDataEditor;

/// <summary>
/// The game's data: the user's save and the items of the data file that ships with the game.
/// </summary>
public class Main
{
	static Main sington;
	public bool isfirstgame = true;
	GDEDataStore gameData;
	GDEUserDataData userData = new GDEUserDataData ("UserData");

	public static Main Sington ()
	{
		if (sington == null)
		{
			sington = new Main ();
			using (StreamReader reader = new StreamReader (typeof(Main).Assembly.GetManifestResourceStream ("gde_data.json")))
			{
				sington.gameData = new GDEDataStore (reader.ReadToEnd ());
			}
		}
		return sington;
	}

	public GDEUserDataData GetUserData ()
	{
		return userData;
	}

	public GDEDataStore GetGameDate ()
	{
		return gameData;
	}

	public List<string> GetKeysBySchema (string schema)
	{
		return gameData.GetKeysBySchema (schema);
	}

	public GDELevelDataData GetNowLevelData (int level)
	{
		return new GDELevelDataData ("Level" + level);
	}
}
