/*
 * Groups the pins under one pachinko section and, on request, turns a random one of them into a
 * cart, super coin, cherry or card.
 */
using UnityEngine;
using System.Collections.Generic;

public class PachinkoStory : MonoBehaviour {
    public List<PachinkoPin> coins;
    private PachinkoPin cur;

    /// <summary>
    /// Rebuilds the list from every child that has a PachinkoPin, this object included, and
    /// initializes each pin. The Create methods index into this list, so this must run first and
    /// find at least one pin.
    /// </summary>
    private void InitPachinko() {
        coins = new List<PachinkoPin>();
        Transform[] childT = this.GetComponentsInChildren<Transform>();
        foreach (Transform pin in childT) {
            if (pin.GetComponent<PachinkoPin>() != null) {
                cur = pin.GetComponent<PachinkoPin>();
                coins.Add(cur);
                cur.InitPachinkoCoins();
            }
        }
    }

    public void CreateCartMuliplier() {
        int rndPin = GRND.Range(0, coins.Count);
        coins[rndPin].MakeShoppingCart();
    }

    public void CreateSuperCoin() {
        int rndPin = GRND.Range(0, coins.Count);
        coins[rndPin].MakeSuperCoin();
    }

    public void CreateCherry() {
        int rndPin = GRND.Range(0, coins.Count);
        coins[rndPin].MakeCherry();
    }

    public void CreateCard() {
        int rndPin = GRND.Range(0, coins.Count);
        coins[rndPin].MakeCard();
    }
}
