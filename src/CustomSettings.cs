/*
 * Stores the game's difficulty, wildlife mode and character gender, either built from new-game
 * menu choices or restored from JSON. The constructor translates each menu enum into its game
 * enum. Save writes the three values and logs the difficulty. Load restores whichever values are
 * present and then raises a DifficultyChangedEvent so listeners can react to the loaded
 * difficulty.
 */
using Prinelix;
using Prinelix.Events;
using Prinelix.Serialization.Json;
using Prinelix.UI;
using UnityEngine;

public class CustomSettings : ISaveable
{
	public GameDifficulty Difficulty;

	public GameCharacterGender CharacterGender;

	public GameWildlife Wildlife;

	public CustomSettings()
	{
	}

	/// <summary>
	/// Each switch puts its default label on the first case, so a menu value outside the listed
	/// cases becomes MALE, NORMAL or NORMAL respectively.
	/// </summary>
	public CustomSettings(NewGameSettings newGameSettings)
	{
		switch (newGameSettings.Gender)
		{
		case NewGameGenderMode.Male:
		default:
			CharacterGender = GameCharacterGender.MALE;
			break;
		case NewGameGenderMode.Female:
			CharacterGender = GameCharacterGender.FEMALE;
			break;
		}
		switch (newGameSettings.Difficulty)
		{
		case NewGameDifficultyMode.Normal:
		default:
			Difficulty = GameDifficulty.NORMAL;
			break;
		case NewGameDifficultyMode.Creative:
			Difficulty = GameDifficulty.CREATIVE;
			break;
		case NewGameDifficultyMode.Hard:
			Difficulty = GameDifficulty.HARD;
			break;
		}
		switch (newGameSettings.Wildlife)
		{
		case NewGameWildlifeMode.Normal:
		default:
			Wildlife = GameWildlife.NORMAL;
			break;
		case NewGameWildlifeMode.Passive:
			Wildlife = GameWildlife.PASSIVE;
			break;
		case NewGameWildlifeMode.Removed:
			Wildlife = GameWildlife.REMOVED;
			break;
		}
	}

	public JObject Save()
	{
		JObject jObject = new JObject();
		jObject.AddField("Difficulty", JSerializer.Serialize(Difficulty));
		jObject.AddField("Wildlife", JSerializer.Serialize(Wildlife));
		jObject.AddField("CharacterGender", JSerializer.Serialize(CharacterGender));
		Debug.Log("CustomSettings::Save::Saved:: Difficulty " + Difficulty);
		return jObject;
	}

	public void Load(JObject data)
	{
		JObject field = data.GetField("Difficulty");
		// Each field is deserialized only when present; an absent one keeps the value already
		// held.
		if (field != null)
		{
			Difficulty = JSerializer.Deserialize<GameDifficulty>(data.GetField("Difficulty"));
		}
		JObject field2 = data.GetField("Wildlife");
		if (field2 != null)
		{
			Wildlife = JSerializer.Deserialize<GameWildlife>(data.GetField("Wildlife"));
		}
		JObject field3 = data.GetField("CharacterGender");
		if (field3 != null)
		{
			CharacterGender = JSerializer.Deserialize<GameCharacterGender>(data.GetField("CharacterGender"));
		}
		// Raised after all three fields are handled, whether or not any was found, so listeners
		// see the final state.
		EventManager.RaiseEvent(new DifficultyChangedEvent());
		Debug.Log("CustomSettings::Load::Loaded:: Difficulty " + Difficulty);
	}
}
