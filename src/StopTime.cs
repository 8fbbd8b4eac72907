/*
 * Pauses and resumes the game by setting Time.timeScale, and restores 1 on Start because the value
 * persists across scene loads.
 */
using UnityEngine;

public class StopTime : MonoBehaviour
{
    // 进入场景时恢复正常时间流速
    void Start()
    {
        Time.timeScale = 1f;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PauseGame()
    {
        Time.timeScale = 0f;
    }

    public void ReturnGame()
    {
        Time.timeScale = 1f;
    }

    public void Exist()
    {
        // Loads the scene two build indices before the current one.
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex - 2);
    }
}
