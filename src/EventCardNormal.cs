/*
 * Timed event card. While enabled it lowers Share by EventAffectShare each second and counts its
 * lifetime down by one each second; at the end it can show the sell-short object, then stops both
 * coroutines and destroys or hides the card. A radial bar empties over enterevenexistagain
 * seconds, and disabling refills the lifetime so a hidden card can run again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EventCardNormal : MonoBehaviour
{
    public bool EventCutFinish;
    public GameObject EventSellShort;
    public float EventAffectShare;
    private float eventsecond = 1;
    public float eventexist;
    public float eventdissolve;
    public GameObject existprogressbackground;
    public float enterevenexistagain;
    public GameObject EventCarditself;
    public bool RandomEventCard;
    public bool SpecialEVentCard;
    private float timer;

    void Start()
    {
    }

    void OnEnable()
    {
        // 当这个对象被激活时执行的代码
        timer = 0f;
        StartCoroutine(EventIncrementShare());
        StartCoroutine(EventExist());
        existprogressbackground.SetActive(true);
    }

    void OnDisable()
    {
        // Restores the full lifetime; without this, a re-enabled special card would end on its
        // first tick.
        eventexist = enterevenexistagain;
    }
    void Update()
    {
        timer += Time.deltaTime;
        EventCardUpdateProgress();
    }

    void EventCardUpdateProgress()
    {
        // With enterevenexistagain 5 and timer 2 this gives 0.4, so the bar shows 0.6 full.
        float fillPercent = Mathf.Clamp(timer / enterevenexistagain, 0, 1);
        existprogressbackground.GetComponent<Image>().fillAmount = 1 - fillPercent;
    }

    IEnumerator EventIncrementShare()
    {
        while (true)
        {

            // 每隔 1 秒执行一次
            yield return new WaitForSeconds(eventsecond);

            GameManager.instance.ChangeShareEvent(EventAffectShare);
            UIManager.instance.UpdateUI();
        }
    }

    IEnumerator EventExist()
    {
        while (true)
        {
            yield return new WaitForSeconds(eventsecond);
            eventexist--;

            if (eventexist <= 0f)
            {
                if (EventCutFinish == true)
                {
                    EventSellShort.SetActive(true);
                }
                // Also halts EventIncrementShare, so the share drain ends with the card.
                StopAllCoroutines();
                if (RandomEventCard == true)
                {
                    Destroy(EventCarditself);
                }
                if (SpecialEVentCard)
                {
                    EventCarditself.SetActive(false);
                }
            }
        }
    }


}
