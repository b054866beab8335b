/// <summary>
/// Shows the cost of the next trade-in odds increase and keeps the buy button usable only while the
/// odds are below 100 and the bank allows a purchase.
/// </summary>
public class GUIButtonIncreasePercentageTradeIn : UnityEngine.MonoBehaviour
{
    public TMPro.TextMeshProUGUI cost; // text cost
    public TMPro.TextMeshProUGUI increase; // text increase

    public UnityEngine.UI.Button button; // button

    public UnityEngine.GameObject chance; // chance
    public UnityEngine.ParticleSystem particles;

    private void Awake()
    {
        // turn off '+' particles
        particles.gameObject.SetActive(false);
    }

    // buy increase
    public void BuyIncrease()
    {
        // can buy
        if (CoinBank.Instance.CanBuyTradeInIncrease())
        {
            // buy
            CoinBank.Instance.BuyTradeInIncrease();
            // animations (calc chance)
            // -'chance' gameobject switch for animation 'Chance change'
            // call state change of Animation state 
            chance.SetActive(false);
            // Toggling off then on restarts the chance animation from its first state, even when
            // the object was already active.
            chance.SetActive(true);

            // enable particles for the '+'
            particles.gameObject.SetActive(true);
            // Stop before Play so a second purchase restarts the '+' burst instead of being
            // ignored while it still plays.
            particles.Stop();
            particles.Play();

            // update values (should not be animated)
            Refresh();
        }
    }

    // update values for buy plus
    public void Refresh()
    {
        // Cost grows with the number of upgrades bought, e.g. increment cost 50 times 3 upgrades
        // shows "150{".
        cost.text = ((int)GameSettings.COINSBANK_TRADEINCHANCE_INCREMENT_COST * (int)CoinBank.TRADEINSUPGRADED) + "{";
        increase.text = "+" + GameSettings.COINSBANK_TRADEINCHANCE_INCREMENT + "%";
    }

    private void OnEnable()
    {
        // refresh display
        Refresh();
    }

    /// <summary>
    /// Polled every frame because coins and percentage can change from elsewhere; the activeSelf
    /// and interactable checks avoid redundant writes.
    /// </summary>
    private void Update()
    {
        // still can buy
        if ((int)CoinBank.TRADEINPERCENTAGE < 100)
        {
            // turn active
            if (!button.gameObject.activeSelf)
            {
                button.gameObject.SetActive(true);
            }
            // can buy
            if (CoinBank.Instance.CanBuyTradeInIncrease())
            {
                // button interactable
                if (!button.interactable)
                {
                    button.interactable = true;
                }
            }
            // cant buy
            else
            {
                // button not interactable
                if (button.interactable)
                {
                    button.interactable = false;
                }
            }
        }
        // max reached
        else
        {
            // turn button off
            if (button.gameObject.activeSelf)
            {
                button.gameObject.SetActive(false);
            }
        }
    }
}
