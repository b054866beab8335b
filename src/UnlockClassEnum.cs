/// <summary>
/// Class ids for the unlock modules; the values equal the class ids of CharacterClassData, so the
/// order copies MaterialProvider.AVATARGROUPS.
/// </summary>
public enum UnlockClassEnum
{
	RANDOMWEIGHTED,
	TOWNFOLKS,
	ALIENS,
	ARMY,
	FASHION,
	CATS,
	CONSTRUCTION,
	COSPLAY,
	CRAFTS,
	CURIOUS,
	FAITH,
	GAMEDEV,
	LAWENFORCEMENT,
	MADMAX,
	SPORTS,
	SUBCULTURE,
	SUPERHEROES,
	UNDEAD,
	COINDOUBLER,
	COINCHINKO,
	SPECIAL_UNLOCKS1,
	SPECIAL_UNLOCKS2,
	GLITCHFIELD,
	BROFORCE,
	MULTIMIX,
	GANGBEASTS
}
