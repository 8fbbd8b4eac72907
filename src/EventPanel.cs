/*
 * Spawns random event cards into free slot objects at random intervals and shortens those
 * intervals over time. DelayCreateEventCard loops forever: it frees slots whose cards are gone,
 * waits a random delay between CreateRandomEventMin and CreateRandomEventMax, then places a random
 * card prefab under the first slot not in UsedPositions. DifficultyChange runs alongside it and
 * lowers both bounds on a fixed period. UsedPositions is the shared state, and a slot stays taken
 * until its child card is destroyed elsewhere.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventPanel : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start rather than Awake, so it is null until this component's Start has run.
    /// </summary>
    public static EventPanel instance;
    /// <summary>
    /// Holds slots that received a card; entries leave only through CheckAndReleaseParents, once
    /// the slot has no children.
    /// </summary>
    public List<GameObject> UsedPositions = new List<GameObject>();
    public List<GameObject> RandomEventParents;
    public List<GameObject> RandomEventCards;
    public float CreateRandomEventMin;
    public float CreateRandomEventMax;
    public float Difficulty;
    public float TimeforChangeDifficulty;
    public int index = 0;


    void Start()
    {
        instance = this;
        StartCoroutine(DelayCreateEventCard());
        StartCoroutine(DifficultyChange());

    }

    private void Update()
    {
    }


    IEnumerator DelayCreateEventCard()
    {
        while (true)
        {

            // 释放已经不在使用的 Parent
            CheckAndReleaseParents();

            // 重新构建可用 Card 和 Parent 列表
            List<GameObject> availableCards = new List<GameObject>(RandomEventCards);
            List<GameObject> availablePositions = new List<GameObject>(RandomEventParents);

            // 随机等待
            float randomDelay = Random.Range(CreateRandomEventMin, CreateRandomEventMax);
            // The float overload of Random.Range includes both ends, so min 2 and max 5 gives a
            // wait anywhere in [2, 5] seconds.
            yield return new WaitForSeconds(randomDelay);

            // 移除已经被占用的 Parent
            foreach (GameObject usedPosition in UsedPositions)
            {
                // Slots are released before the wait but filtered after it, so a card destroyed
                // during the wait keeps its slot taken until the next loop.
                availablePositions.Remove(usedPosition);
            }

            // 是否还有空闲的位置
            if (availablePositions.Count > 0)
            {
                // 随机选取 Card
                int randomCardIndex = Random.Range(0, availableCards.Count);
                GameObject selectedCard = Instantiate(availableCards[randomCardIndex]);

                // 选取未被占用的 Parent
                GameObject selectedPosition = availablePositions[0];
                UsedPositions.Add(selectedPosition); // 将 Parent 标记为已占用

                // 将卡片挂到选中的 Parent 下
                Transform positionParent = availablePositions[0].transform;
                selectedCard.transform.parent = positionParent;
                // After reparenting, the local position is reset so the card sits on the slot's
                // origin.
                selectedCard.transform.localPosition = Vector3.zero; // 放置卡片到 Parent 的位置
            }
        }
    }

    IEnumerator DifficultyChange()
    {
        while (true)
        {
            yield return new WaitForSeconds(TimeforChangeDifficulty);
            // Example: min 3, max 6 and Difficulty 0.5 become 2 and 5 after two periods.
            CreateRandomEventMin += -Difficulty;
            CreateRandomEventMax += -Difficulty;
        }
    }



    // 检查并释放不再使用的 Parent
    private void CheckAndReleaseParents()
    {
        List<GameObject> toRelease = new List<GameObject>();

        // 遍历已使用过的 Parent
        foreach (GameObject position in UsedPositions)
        {
            // 如果 Parent 下没有子物体了，说明卡片被销毁，释放这个 Parent
            if (position.transform.childCount == 0)
            {
                // Slots are collected first and removed afterwards, because removing from
                // UsedPositions inside its own foreach would throw.
                toRelease.Add(position);
            }
        }

        // 释放不再使用的 Parent
        foreach (var position in toRelease)
        {
            UsedPositions.Remove(position);
        }
    }
}
