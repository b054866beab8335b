/*
 * Picks a random translated result line for the pachinko speech bubble, based on the coins earned
 * in the round.
 */
using UnityEngine;

public class PachinkoBubbleComments {

    public static string CreateBubbleText(int[] characterClass) {

        string thisBuble;

        // Above 270 gives high, below 70 gives low, and 70 to 270 inclusive gives medium; for
        // example, 150 coins picks pachinko_result_medium.
        if (GUIPachinko.pachinkoCoinsEarned > 270) {
            thisBuble = TranslationManager.GetRandomUITranslation("pachinko_result_high");
        }
        else {
            if (GUIPachinko.pachinkoCoinsEarned < 70) {
                thisBuble = TranslationManager.GetRandomUITranslation("pachinko_result_low");
            }
            else {
                thisBuble = TranslationManager.GetRandomUITranslation("pachinko_result_medium");
            }
        }

        return thisBuble;
    }

}
