using UnityEngine;
using System.Collections;

public class Suicide : MonoBehaviour
{
    public GameObject SuicidecauseDie;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Suicidecausedie()
    {
        SuicidecauseDie.SetActive(true);
        StartCoroutine(SuicidecauseDieEnd(2f));
    }

    private IEnumerator SuicidecauseDieEnd(float delay)
    {
        yield return new WaitForSeconds(delay);

        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 2);
    }
}
