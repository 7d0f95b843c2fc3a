public enum CoverPhotoID
{
	CS_Cover_01,
	CS_Cover_02,
	CS_Cover_03,
	CS_Cover_04,
	CS_Cover_05,
	CS_Cover_06,
	CS_Cover_07,
	CS_Cover_08,
	CS_Cover_09,
	CS_Cover_10
}

/// <summary>
/// None is the ID of the cover and photo items, which are buttons too.
/// </summary>
public enum GameButtonID
{
	None,
	CS_Result_OK,
	CS_Result_Save,
	CS_Result_Close,
	Go_Next,
	Scene_Back
}

public enum GameAudioType
{
	Button_StarTouch,
	Gift_Open,
	Button_Complete,
	Button_Photo
}

public enum GameSceneID
{
	CoverShoot,
	Map,
	Contest
}

public enum CharacterPart
{
	Body
}
