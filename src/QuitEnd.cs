/*
 * Loads the build scene at targetSceneIndex delayTime seconds after Start. WaitForSeconds counts
 * scaled time, so a timeScale of 0 holds the switch.
 */
using UnityEngine;
using System.Collections;

public class QuitEnd : MonoBehaviour
{
    public float delayTime = 10f; // 延迟时间
    public int targetSceneIndex;  // 要切换的目标场景

    void Start()
    {
        StartCoroutine(SwitchSceneAfterDelay());
    }

    void Update()
    {

    }

    private IEnumerator SwitchSceneAfterDelay()
    {

        // 等待指定的时间
        yield return new WaitForSeconds(delayTime);

        // 按场景索引加载
        UnityEngine.SceneManagement.SceneManager.LoadScene(targetSceneIndex);
    }
}
