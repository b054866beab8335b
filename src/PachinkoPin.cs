/*
 * Drives one pachinko pin that can be a coin, cherry, shopping cart, super coin or unlock card,
 * and holds the round's shared static score, multi and powerUp counters. InitPachinkoCoins zeroes
 * those counters, resets the pin and makes it a coin. The Make methods reset the pin and enable
 * one type's objects. When a collider tagged coin hits the pin, the active type applies its
 * effect, plays a sound, hides its object and sends DoBounce to its vis child.
 */
using UnityEngine;

public class PachinkoPin : MonoBehaviour {
    public enum Pin {
        coin, cherry, shoppingCart, superCoin, card
    }

    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt score;
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt multi;
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt powerUp;

    public Pin pinType;
    public GameObject typeRoot;

    public GameObject coin;
    private GameObject coinVis;
    public GameObject cart;
    public GameObject cherry;
    private GameObject cherryVis;
    public GameObject superCoin;
    private GameObject superCoinVis;
    public GameObject card;
    private GameObject cardVis;

    private GameObject GetVis(GameObject go) {
        // Each of coin, cherry, superCoin and card must have a direct child named vis, or Awake
        // throws.
        return go.transform.FindChild("vis").gameObject;
    }

    private void Awake() {
        coinVis = GetVis(coin);
        cherryVis = GetVis(cherry);
        superCoinVis = GetVis(superCoin);
        cardVis = GetVis(card);
    }

    public void InitPachinkoCoins() {
        // The counters are static, so every pin that calls this resets the same round totals;
        // multi starts at 1.
        powerUp = 0;
        score = 0;
        multi = 1;
        ResetPin();
        MakeCoin();
    }

    /// <summary>
    /// Hides every type and vis object, parents each vis back under this pin and marks them static,
    /// leaving no type active until a Make method runs.
    /// </summary>
    private void ResetPin() {
        typeRoot.SetActive(false);
        typeRoot.isStatic = true;

        cart.SetActive(false);
        coin.SetActive(false);
        coinVis.SetActive(false);
        coinVis.transform.parent = this.transform;
        coinVis.isStatic = true;
        cherry.SetActive(false);
        cherryVis.SetActive(false);
        cherryVis.transform.parent = this.transform;
        cherryVis.isStatic = true;
        superCoin.SetActive(false);
        superCoinVis.transform.parent = this.transform;
        superCoinVis.SetActive(false);
        superCoinVis.isStatic = true;
        card.SetActive(false);
        cardVis.transform.parent = this.transform;
        cardVis.SetActive(false);
        cardVis.isStatic = true;
    }

    public void MakeCoin() {
        // Unlike the other Make methods, this one does not call ResetPin, so it relies on the pin
        // having been reset first, as InitPachinkoCoins does.
        pinType = Pin.coin;
        coinVis.SetActive(true);
        coin.SetActive(true);
    }

    public void MakeCard() {
        ResetPin();
        pinType = Pin.card;
        cardVis.SetActive(true);
        card.SetActive(true);
        // Sends DORestartById with the id rotate to this pin and its children, so any matching
        // DOTween animation restarts.
        BroadcastMessage("DORestartById", "rotate", SendMessageOptions.DontRequireReceiver);
    }

    public void MakeShoppingCart() {
        ResetPin();
        cart.SetActive(true);
        pinType = Pin.shoppingCart;
        BroadcastMessage("DORestartById", "rotate", SendMessageOptions.DontRequireReceiver);
    }

    public void MakeCherry() {
        ResetPin();
        pinType = Pin.cherry;
        cherry.SetActive(true);
        cherryVis.SetActive(true);
        BroadcastMessage("DORestartById", "rotate", SendMessageOptions.DontRequireReceiver);
    }

    public void NextShoppingCart() {
        // Receives the NextShoppingCart broadcast that the machine gets on any cart hit, and hides
        // this pin's typeRoot.
        if (typeRoot != null) {
            typeRoot.SetActive(false);
        }
    }

    public void MakeSuperCoin() {
        ResetPin();
        superCoin.SetActive(true);
        superCoinVis.SetActive(true);
        pinType = Pin.superCoin;
        BroadcastMessage("DORestartById", "rotate", SendMessageOptions.DontRequireReceiver);
    }

    private void OnCollisionEnter(Collision col) {
        if (col.gameObject.CompareTag("coin")) {
            // A cart hit plays a sound, tells every pin on the machine to hide its typeRoot,
            // removes the cart, raises the shared multiplier by 2 and refreshes the multiplier
            // displays.
            if (pinType == Pin.shoppingCart) {
                SoundManager.Instance.BeatPlay("stunt1", 0, 1);
                GUIPachinko.Instance.pachinkoMachine.BroadcastMessage("NextShoppingCart", SendMessageOptions.DontRequireReceiver);
                cart.SetActive(false);
                PachinkoCartMultiplier.Instance.MultiplierIncrease();
                GUIPachinko.Instance.BroadcastMessage("MultiplierUpdated", SendMessageOptions.DontRequireReceiver);
                typeRoot.isStatic = false;
                typeRoot.SendMessage("OnShowMulti", SendMessageOptions.DontRequireReceiver);
            }

            if (pinType == Pin.card) {
                GUIPachinko.Instance.PachinkoCardUnlocked();
                cardVis.isStatic = false;
                cardVis.BroadcastMessage("DoBounce", SendMessageOptions.DontRequireReceiver);
                card.SetActive(false);
            }

            if (pinType == Pin.coin) {
                SoundManager.Instance.BeatPlay("stunt2", 0, 1);
                // With the coin-doubler class as the first entry of playerAVT, a coin adds 2
                // instead of 1.
                if (GUIPachinko.playerAVT[0] == CharacterClassData.Instance.coinDoublerClass) {
                    score = score + 2;
                }
                else {
                    score++;
                }
                coinVis.isStatic = false;
                coinVis.BroadcastMessage("DoBounce", SendMessageOptions.DontRequireReceiver);
                coin.SetActive(false);
            }

            if (pinType == Pin.cherry) {
                SoundManager.Instance.BeatPlay("unlock04", 0, 1);
                // A cherry adds to the shared powerUp count rather than to the score.
                powerUp++;
                cherryVis.isStatic = false;
                cherryVis.BroadcastMessage("DoBounce", SendMessageOptions.DontRequireReceiver);
                cherry.SetActive(false);
            }

            if (pinType == Pin.superCoin) {
                superCoin.SetActive(false);
                SoundManager.Instance.BeatPlay("unlock02", 0, 1);
                SoundManager.Instance.BeatPlay("stunt2", 0, 1);
                if (GUIPachinko.playerAVT[0] == CharacterClassData.Instance.coinDoublerClass) {
                    // With the doubler class, a super coin adds twice PACHINKO_SUPERCOINVALUE; if
                    // that value were 10, the score would rise by 20.
                    score = score + GameSettings.PACHINKO_SUPERCOINVALUE * 2;
                }
                else {
                    score = score + GameSettings.PACHINKO_SUPERCOINVALUE;
                }
                superCoinVis.isStatic = false;
                superCoinVis.BroadcastMessage("DoBounce", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
