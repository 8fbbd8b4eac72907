/*
 * Sets both bribing objects once at start to the opposite of objectToCheck's active flag: they are
 * shown when it is inactive and hidden when it is active.
 */
using UnityEngine;

public class FBIInvestigate : MonoBehaviour
{
    public GameObject BribingRatingAgency;
    public GameObject BribingMedia;
    public GameObject objectToCheck;   // 被检查的物体
    void Start()
    {
        if (objectToCheck.activeSelf == true)
        {
            BribingRatingAgency.SetActive(false);
            BribingMedia.SetActive(false);
        }
        if (objectToCheck.activeSelf == false)
        {
            BribingRatingAgency.SetActive(true);
            BribingMedia.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

}
