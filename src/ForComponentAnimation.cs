/*
 * Moves OneHand left at moveSpeed units per second while bobbing it on a sine wave around its
 * starting height, with z held at the start value.
 */
using UnityEngine;

public class ForComponentAnimation : MonoBehaviour
{
    public GameObject OneHand;
    private Vector3 initialPosition;
    public float moveSpeed = 0.0002f; // 左移速度
    public float bounceSpeed = 10f;   // 上下跳动速度
    public float bounceHeight = 60f; // 上下跳动高度
    void Start()
    {
        // 保存物体的初始位置
        initialPosition = OneHand.transform.position;
    }

    void Update()
    {
        if (OneHand != null)
        {
            // 左移逻辑
            float newX = OneHand.transform.position.x - moveSpeed * Time.deltaTime;

            // 上下跳动逻辑
            float bounceOffset = Mathf.Sin(Time.time * bounceSpeed) * bounceHeight; // 正弦函数实现跳动
            // With bounceSpeed 10 and bounceHeight 60, the hand swings 60 units above and below,
            // one cycle about every 0.63 seconds.
            float newY = initialPosition.y + bounceOffset;

            // 更新物体的位置
            OneHand.transform.position = new Vector3(newX, newY, initialPosition.z);
        }
    }
}
