/*
 * Central game state reached through the static instance: holds Share and Capital, lets other
 * scripts change them, and refreshes the UI after each change. Start runs three coroutines:
 * Capital rises by one every Interval seconds, Share falls by 2 every ShareInterval seconds, and
 * after AgentandSuicide seconds two further objects are activated. When an event drives Share to
 * zero, SharecauseDie is shown and the next scene loads two seconds later.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{


    /// <summary>
    /// Assigned in Start, so it is only set once this component's Start has run.
    /// </summary>
    public static GameManager instance;
    public float NegotiationTime;
    public float Share;
    public int Capital;
    public float Interval;
    public float ShareInterval;
    public GameObject Suicide;
    public GameObject AgentSecond;
    public float AgentandSuicide;
    public GameObject SharecauseDie;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        UIManager.instance.InitUI();
        StartCoroutine(IncrementCapital());
        StartCoroutine(IncrementShare());
        StartCoroutine(ActivateSuicideandSecondAgent(AgentandSuicide));
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ChangeShareAction(float changeShareaction)
    {
        Share += changeShareaction;
        if (Share <= 0)
        {
            Share = 0;
        }
        UIManager.instance.UpdateUI();
    }

    /// <summary>
    /// Subtracts its argument, so positive values lower Share. With Share 3 and argument 5, Share
    /// becomes -2, which triggers the losing path and is clamped to 0; once Share is 0, any call
    /// with a non-negative amount starts another scene-load coroutine.
    /// </summary>
    public void ChangeShareEvent(float changeShareevent)
    {
        Share += -changeShareevent;
        if (Share <= 0)
        {
            SharecauseDie.SetActive(true);
            StartCoroutine(SharecauseDieEnd(2f));
            Share = 0;
        }
        UIManager.instance.UpdateUI();
    }

    public void ChangeCapital(int changeCapital)
    {
        Capital += changeCapital;
        if (Capital <= 0)
        {
            Capital = 0;
        }
        UIManager.instance.UpdateUI();
    }

    private IEnumerator IncrementCapital()
    {
        while (true)
        {
            // 每隔 Interval 秒执行一次
            yield return new WaitForSeconds(Interval);

            // 增加 Capital
            Capital++;
            UIManager.instance.UpdateUI();

            // 打印当前值
            Debug.Log("Capital: " + Capital);
        }
    }

    private IEnumerator IncrementShare()
    {
        while (true)
        {
            // 每隔 ShareInterval 秒执行一次
            yield return new WaitForSeconds(ShareInterval);

            // 减少 Share
            ChangeShareEvent(2);
            UIManager.instance.UpdateUI();

            // 打印当前值
            Debug.Log("Share: " + Share);
        }
    }

    private IEnumerator ActivateSuicideandSecondAgent(float delay)
    {
        // 等待指定的时间
        yield return new WaitForSeconds(delay);

        // 激活该物体
        Suicide.SetActive(true);
        AgentSecond.SetActive(true);
    }
    private IEnumerator SharecauseDieEnd(float delay)
    {
        yield return new WaitForSeconds(delay);

        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);
    }


}
