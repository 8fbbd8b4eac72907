/*
 * Runs an action card's effects each time its object is enabled. These effects are use counters
 * that turn on event objects every N uses, removal of a tagged or fixed event card, and a
 * once-per-second change to share. Exist counts actionexist down each second and ends the card at
 * zero. ActionEnd stops every coroutine and deactivates Actioncarditself. OnEnable resets timer
 * and restarts the coroutines, so the cycle repeats whenever the card is enabled again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class NDCtoShare : MonoBehaviour
{
    public bool EnableDestroyEventCardMedia;
    public bool EnableDestroyEventCarNation;
    public bool EnableDestroyEventCarFBI;
    public bool EnableAddEventCard;
    public bool EnableAddEventCardCut;
    public GameObject MatchthisCardEvent;
    public GameObject MatchthisCardEventCut;
    public GameObject MatchthisCardEventSecondInvestigate;
    /// <summary>
    /// Starting at -1 makes the first call log 0. With EventHappenNeed 3, the event fires on the
    /// fourth call, and after the reset to 0 it fires on every third call.
    /// </summary>
    private int useCount = -1; // 当前使用次数
    private int useCountCut = -1; // 当前使用次数
    public bool EnableAffectShare;
    public int EventHappenNeed; // 累计使用达到该次数时触发一次事件
    public int EventHappenNeedCut; // 累计使用达到该次数时触发一次事件
    public GameObject existactionprogressbackground;
    public float enteractionexistagain;
    public GameObject AddEventCardMatch;
    public GameObject Actioncarditself;
    private float onesecond = 1;
    public float ActionAffectShare;
    public System.Collections.Generic.List<GameObject> RandomEventParentsforAction;
    private float timer = 0f;
    public float actionexist;
    public GameObject FBICardtoDetroy;
    void Start()
    {

    }

    void OnEnable()
    {
        // 当这个对象被激活时执行的代码
        timer = 0f;
        // ActionIncrementShare starts before the destroy checks, so a successful destroy ends it
        // through ActionEnd's StopAllCoroutines as well.
        StartCoroutine(Exist());
        if (EnableAddEventCard == true)
        {
            AddEventCard();
        }

        if (EnableAddEventCardCut == true)
        {
            AddEventCardCut();
        }

        if (EnableAffectShare)
        {
            StartCoroutine(ActionIncrementShare());
        }

        if (EnableDestroyEventCardMedia == true)
        {
            DestroyEventCardMedia();
        }
        if (EnableDestroyEventCarFBI == true)
        {
            DestroyEventCardFBI();
        }
        if (EnableDestroyEventCarNation == true)
        {
            DestroyEventCardNation();
        }

    }
    void Update()
    {
        timer += Time.deltaTime;
        if (EnableAffectShare == true)
        {
            ActionCardUpdateProgress();
        }
    }

    private void DestroyEventCardMedia()
    {
        // Returns one active object with the tag, or null, so each enable removes at most one
        // Media card.
        GameObject foundCard = GameObject.FindGameObjectWithTag("Media");

        if (foundCard == null)
        {
            Debug.LogWarning("没有找到 Tag 为 'Media' 的卡牌！");
            return;
        }

        Debug.Log("销毁 Tag 为 'Media' 的卡牌：" + foundCard.name + "，父物体：" + foundCard.transform.parent.name);

        // 销毁该物体
        Destroy(foundCard);
        // Once the card is gone its slot has no children, so EventPanel frees that slot on its
        // next loop.
        ActionEnd();
    }
    private void DestroyEventCardNation()
    {
        GameObject foundCard = GameObject.FindGameObjectWithTag("Nation");

        if (foundCard == null)
        {
            Debug.LogWarning("没有找到 Tag 为 'Nation' 的卡牌！");
            return;
        }

        Debug.Log("销毁 Tag 为 'Nation' 的卡牌：" + foundCard.name + "，父物体：" + foundCard.transform.parent.name);

        // 销毁该物体
        Destroy(foundCard);
        ActionEnd();
    }
    private void DestroyEventCardFBI()
    {
        // The action ends only if the FBI card was active; otherwise this card keeps running its
        // timer.
        if (FBICardtoDetroy.activeSelf == true)
        {
            FBICardtoDetroy.SetActive(false);
            ActionEnd();
        }
        return;
    }
    public void AddEventCard()
    {
        useCount++;
        Debug.Log($"卡牌已使用 {useCount} 次");
        if (useCount >= EventHappenNeed)
        {
            MatchthisCardEvent.SetActive(true);
            useCount = 0;
        }
    }

    public void AddEventCardCut()
    {
        useCountCut++;
        Debug.Log($"封口卡牌已使用 {useCountCut} 次");
        if (useCountCut >= EventHappenNeedCut)
        {
            MatchthisCardEventSecondInvestigate.SetActive(true);
            MatchthisCardEventCut.SetActive(true);
            useCountCut = 0; // 重置计数
        }
    }

    IEnumerator ActionIncrementShare()
    {
        while (true)
        {
            // 每隔 1 秒执行一次
            yield return new WaitForSeconds(onesecond);

            // Applied once per second while the card lives, so the total change grows with the
            // card's lifetime.
            GameManager.instance.ChangeShareAction(ActionAffectShare);
            UIManager.instance.UpdateUI();
        }
    }

    void ActionEnd()
    {
        StopAllCoroutines();
        Actioncarditself.SetActive(false);
    }

    IEnumerator Exist()
    {
        while (true)
        {
            yield return new WaitForSeconds(onesecond);
            // The count is decremented in place and reset only on reaching zero. The first
            // lifetime therefore uses the inspector value and later ones use
            // enteractionexistagain, and a count left by an early ActionEnd carries into the next
            // enable.
            actionexist--;
            if (actionexist <= 0f)
            {
                actionexist = enteractionexistagain;
                ActionEnd();
            }
        }
    }

    void ActionCardUpdateProgress()
    {
        // The bar is measured against enteractionexistagain, not actionexist; with 10 and timer
        // 2.5 the fill is 0.75.
        float fillPercent = Mathf.Clamp(timer / enteractionexistagain, 0, 1);
        existactionprogressbackground.GetComponent<Image>().fillAmount = 1 - fillPercent;
    }
}
