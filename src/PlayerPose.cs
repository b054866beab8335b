/// <summary>
/// Pose indices for CharacterPoseManager.SetPose; pose 0 is the one shown on every enable.
/// </summary>
public static class PlayerPose
{
	public static class Pose
	{
		public const int stand = 0;
		public const int glide = 1;
	}
}
