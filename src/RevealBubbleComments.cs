using UnityEngine;

/// <summary>
/// Picks what a revealed card says, like PachinkoBubbleComments does for the pachinko result: a
/// first copy thanks the player with one of its class's reveal comments, a duplicate speaks one
/// of the class comments. An empty text means no bubble.
/// </summary>
public class RevealBubbleComments {

	public static string CreateBubbleText(int[] avt) {

		CharacterClassDataSet set = CharacterClassData.characterClasses[avt[0]];

		// The card is already unlocked when the bubble shows, so one copy means it is new.
		if (set.currentAvailability[avt[1]] <= 1) {
			return RandomEntry(set.collectionRevealComment);
		}
		return RandomEntry(set.classComment);
	}

	static string RandomEntry(string[] texts) {
		if (texts == null || texts.Length == 0) {
			return string.Empty;
		}
		string text = texts[GRND.Range(0, texts.Length)];
		return text ?? string.Empty;
	}
}
