using UnityEngine;

using UnityEngine.UI;

public class Teaser : MonoBehaviour
{
    private System.Action callback;

    [SerializeField]
    private Button button;

    [SerializeField]
    private bool executableOnce = true;


    public void Initialize(System.Action callback)
    {
        this.callback = callback;

        // Without a button no listener is added, so the teaser can only be triggered by calling
        // TeaserButtonPressed directly.
        if (button != null)
        {
            button.onClick.AddListener(TeaserButtonPressed);
        }
    }
    // Use this for initialization
    private void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The callback runs only while the button, if any, is interactable, and with executableOnce the
    /// button is then disabled, so it fires at most once.
    /// </summary>
    public void TeaserButtonPressed()
    {
        if (callback != null)
        {
            if (button == null || button.interactable == true)
            {
                callback();
            }
        }
        else
        {
            Debug.LogWarning("Teaser: There is no callback assigned. This should happen, if the Teaser is created by a TeaserContainer", this);
        }

        if (executableOnce && button)
            button.interactable = false;
    }
}
