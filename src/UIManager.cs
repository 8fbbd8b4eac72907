/*
 * Holds the static instance other scripts call to refresh the capital and share text from
 * GameManager values.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager instance;

    public Text CapitalNum;
    public Text ShareNum;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.LogWarning("UIManager instance already exists!");
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // Start assigns instance again regardless of Awake's check, so the last UIManager to run
        // Start is the one held.
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Has the same body as UpdateUI; both read the current GameManager values.
    /// </summary>
    public void InitUI()
    {

        CapitalNum.text = GameManager.instance.Capital.ToString();
        ShareNum.text = GameManager.instance.Share.ToString();
    }

    public void UpdateUI()
    {
        CapitalNum.text = GameManager.instance.Capital.ToString();
        ShareNum.text = GameManager.instance.Share.ToString();
    }
}
