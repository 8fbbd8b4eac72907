/*
 * Plots Share as bars: every spawnInterval seconds a coroutine samples GameManager.instance.Share
 * and spawns a falling or rising bar sized by the change since the last sample. Bars live in a
 * capped queue, oldest first, and are laid out again after each spawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DrawStock : MonoBehaviour
{
    public GameObject FallStock;
    public GameObject RiseStock;
    public Transform startPoint; // 生成起点
    public float spawnInterval = 1f; // 生成时间间隔
    private float lastylocation = 100f;
    public float ylocation;
    public float yscale;
    public int maxObjects = 30; // 同屏最多存在物体数量
    private Queue<GameObject> objectQueue = new Queue<GameObject>(); // 记录所有生成的物体

    void Start()
    {
        StartCoroutine(SpawnObjects());
    }

    private void Update()
    {
    }

    IEnumerator SpawnObjects()
    {
        while (true)
        {
            yield return new WaitForSeconds(spawnInterval);
            GameObject stock = null;
            ylocation = GameManager.instance.Share;
            // Hides the yscale field. If the last sample was 100 and Share is now 96, this gives
            // 4, so a FallStock bar of height 4 is spawned; no change takes the RiseStock branch
            // with height 0.
            float yscale = lastylocation - ylocation;
            if (yscale > 0)
            {
                stock = FallStock;
            }
            if (yscale <= 0)
            {
                stock = RiseStock;
                yscale = -yscale;
            }
            lastylocation = ylocation;
            // The Y offset is 0.15 per unit away from 100, so Share 96 sits 0.6 below startPoint;
            // x is overwritten by RepositionObjects.
            GameObject newObject = Instantiate(stock, startPoint.position + new Vector3(0,0.15f*(ylocation - 100), 0), Quaternion.identity);
            Vector3 currentScale = newObject.transform.localScale;
            currentScale.y = yscale;
            newObject.transform.localScale = currentScale;

            // 如果数量超过最大值，删除最前面的
            if (objectQueue.Count >= maxObjects)
            {
                Destroy(objectQueue.Dequeue());
            }

            objectQueue.Enqueue(newObject);

            // 重新调整队列物体位置
            RepositionObjects();
        }
    }

    void RepositionObjects()
    {
        int index = 0;
        foreach (GameObject obj in objectQueue)
        {
            Vector3 newPos = obj.transform.position;
            // The oldest bar sits at startPoint x; once the queue is full, each spawn shifts every
            // bar 2 units left.
            newPos.x = startPoint.position.x + index * 2f; // X 方向间隔 2 单位
            obj.transform.position = newPos;
            index++;
        }
    }
}
