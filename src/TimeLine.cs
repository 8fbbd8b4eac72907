/*
 * Fills a timeline bar over WholeTime seconds, then shows the time-up object and loads the scene
 * three build indices ahead two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TimeLine : MonoBehaviour
{

    public float WholeTime;
    private float timer;
    public GameObject Timeline;
    public GameObject TimeUsedupWIn;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        WholeTimePass();
        Timeusedup();
    }

    void WholeTimePass()
    {
        // With WholeTime 60 and timer 15, the bar is a quarter full.
        float fillPercent = Mathf.Clamp(timer / WholeTime, 0, 1);
        Timeline.GetComponent<Image>().fillAmount = fillPercent;
    }

    public void Timeusedup()
    {
        // Update calls this every frame, so after the limit a new TimeupEnd coroutine starts each
        // frame until the scene changes.
        if (timer >= WholeTime)
        {
            TimeUsedupWIn.SetActive(true);
            StartCoroutine(TimeupEnd(2f));
        }
    }

    private IEnumerator TimeupEnd(float delay)
    {
        yield return new WaitForSeconds(delay);

        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 3);
    }
}
