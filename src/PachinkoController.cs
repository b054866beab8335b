/*
 * Decides which special pins a pachinko round gets. PlaceSpecials reads the static FORCEMODE and
 * turns a gift into a first run when the fast-run check is off and at most one present has been
 * received. It then asks random PachinkoStory elements to turn pins into super coins, cart
 * multipliers, cherries or unlock cards. pachinkoElements must hold at least two entries, because
 * the first-run base also places coins on indexes 0 and 1.
 */
using UnityEngine;

public class PachinkoController : MonoBehaviour {
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool paidDrop = false;

    public enum Pachinko {
        firstRun, gift, videoAd, setComplete, none, debug
    }

    public Pachinko debugForced = Pachinko.none;
    public static Pachinko FORCEMODE;
    public static bool pachinkoMode;
    public PachinkoStory[] pachinkoElements;

    public void PlaceSpecials() {
        if (GUIPachinko.Instance.fastRunCheck == false) {
            if (PresentManager.presentsReceived <= 1) {
                if (FORCEMODE == Pachinko.gift) {
                    FORCEMODE = Pachinko.firstRun;
                }
            }
        }

        if (FORCEMODE == Pachinko.firstRun) {
            FirstRunBase();
            // A first run returns here, so it gets only the base super coins, with no carts,
            // cherries or cards.
            return;
        }

        if (FORCEMODE == Pachinko.gift) {
            // When GetRnd(0, 5) returns 0, the gift uses the first-run layout. Otherwise it runs
            // three passes of the video-ad base, and each pass gives every element a chance of a
            // super coin.
            if (GetRnd(0, 5) == 0) {
                FirstRunBase();
                AddMultiCarts(GetRnd(0, 2));
            }
            else {
                VideoAdPachinkoBase();
                VideoAdPachinkoBase();
                VideoAdPachinkoBase();
                AddMultiCarts(GetRnd(1, 4));

                if (GetRnd(0, 5) == 0) {
                    AddUnlockCard();
                }
            }

            AddCherries(GetRnd(2, 5));
        }

        if (FORCEMODE == Pachinko.videoAd) {
            VideoAdPachinkoBase();
            AddMultiCarts(GetRnd(1, 3));
            AddCherries(GetRnd(2, 6));
            if (GetRnd(0, 3) == 0) {
                AddUnlockCard();
            }
        }

        if (FORCEMODE == Pachinko.setComplete) {
            FirstRunBase();
            AddCherries(GetRnd(1, 6));
            AddMultiCarts(GetRnd(0, 2));

            if (GetRnd(0, 2) == 0) {
                AddUnlockCard();
            }
        }
    }

    private void AddCherries(int amount) {
        // On a result below 3, the first cherry goes on the last element and counts against
        // amount; the remaining cherries go to random elements.
        if (GetRnd(0, 4) < 3) {
            pachinkoElements[pachinkoElements.Length - 1].CreateCherry();
            amount--;
        }
        for (int i = 0; i < amount; i++) {
            int rndPin = GetRnd(0, pachinkoElements.Length - 1);
            pachinkoElements[rndPin].CreateCherry();
        }
    }

    private void AddMultiCarts(int amount) {
        for (int i = 0; i < amount; i++) {
            int rndPin = GetRnd(0, pachinkoElements.Length - 1);
            pachinkoElements[rndPin].CreateCartMuliplier();
        }
    }

    private void AddUnlockCard() {
        // No card is placed when no pachinko unlocks remain.
        if (CharacterClassData.Instance.AvailablePachinkoUnlocks.Count > 0) {
            int rndPin = GetRnd(0, pachinkoElements.Length - 1);
            pachinkoElements[rndPin].CreateCard();
        }
    }

    private void VideoAdPachinkoBase() {
        for (int i = 0; i < pachinkoElements.Length; i++) {
            if (GetRnd(0, 2) == 0) {
                pachinkoElements[i].CreateSuperCoin();
            }
        }
    }

    private void FirstRunBase() {
        for (int i = 0; i < pachinkoElements.Length; i++) {
            pachinkoElements[i].CreateSuperCoin();
            pachinkoElements[i].CreateSuperCoin();
            pachinkoElements[i].CreateSuperCoin();
            pachinkoElements[i].CreateSuperCoin();
        }
        // On top of four super-coin calls per element, the last element and elements 0 and 1 each
        // get two more calls.
        pachinkoElements[pachinkoElements.Length - 1].CreateSuperCoin();
        pachinkoElements[pachinkoElements.Length - 1].CreateSuperCoin();

        pachinkoElements[0].CreateSuperCoin();
        pachinkoElements[0].CreateSuperCoin();
        pachinkoElements[1].CreateSuperCoin();
        pachinkoElements[1].CreateSuperCoin();
    }

    private int GetRnd(int from, int to) {
        return GRND.Range(from, to);
    }
}
