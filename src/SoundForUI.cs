/*
 * Plays UI sounds by spawning a prefab at this object's position for hover and drag-end events,
 * then scheduling the copy's destruction.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SoundForUI : MonoBehaviour
{
    public GameObject MouseHover;
    public GameObject DragFinished;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayHoverSound()
    {
        // 实例化音效物体，播放音效后销毁它
        GameObject soundInstance = Instantiate(MouseHover, transform.position, Quaternion.identity);
        AudioSource audioSource = soundInstance.GetComponent<AudioSource>();
        if (audioSource != null)
        {
            // The delay equals the clip length, so a 0.4 second clip removes the copy 0.4 seconds
            // after spawning. Nothing here calls Play, so playback depends on the prefab's
            // AudioSource settings.
            Destroy(soundInstance, audioSource.clip.length); // 音效播放完后销毁对象
        }
    }

    public void PlayEndDragSound()
    {
        // 实例化音效物体，播放音效后销毁它
        GameObject soundInstance = Instantiate(DragFinished, transform.position, Quaternion.identity);
        AudioSource audioSource = soundInstance.GetComponent<AudioSource>();
        if (audioSource != null)
        {
            Destroy(soundInstance, audioSource.clip.length); // 音效播放完后销毁对象
        }
    }
}
