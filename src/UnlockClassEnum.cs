/// <summary>
/// Class ids for the unlock modules; the values equal the class ids of CharacterClassData, as in
/// MaterialProvider.AVATARGROUPS.
/// </summary>
public enum UnlockClassEnum
{
	ALIENS = 2,
	GLITCHFIELD = 22,
	BROFORCE = 23
}
