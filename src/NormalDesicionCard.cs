/*
 * Implements a drag-to-use decision card. After a cooldown, and if capital covers useMoney, the
 * player drags a prefab copy onto a collider tagged "Telephone" to pay and restart the cooldown.
 * Update advances timer, drains the progress fill and toggles the Dark overlay, which OnBeginDrag
 * checks before allowing a drag. The drag handlers take BaseEventData, matching EventTrigger
 * bindings, and curGameObject carries the dragged copy between them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class NormalDesicionCard : MonoBehaviour
{
    public GameObject objectPrefab;

    public GameObject curGameObject;

    public GameObject tipOnPhone;
    public int howmanycard;

    public GameObject darkBg;
    public GameObject progressBg;
    public float waitTime;
    public int useMoney;
    private float timer;

    public GameObject PhoneHighlight;
    public bool EnableHighlightEventCardMedia;
    public bool EnableHighlightEventCarNation;
    public bool EnableHighlightEventCarFBI;


    void Start()
    {
        // These child lookups by name replace any inspector values of darkBg and progressBg.
        darkBg = transform.Find("Dark").gameObject;
        progressBg = transform.Find("Progress").gameObject;
        tipOnPhone.SetActive(false); 
        
    }

    void Update()
    {
        timer += Time.deltaTime;

        UpdateProgress();
        UpdateDarkBg();
    }

    void UpdateProgress()
    {
        float fillPercent = Mathf.Clamp(timer / waitTime, 0, 1);

        progressBg.GetComponent<Image>().fillAmount = 1 - fillPercent;
    }

    void UpdateDarkBg()
    {
        // An exact zero is reachable because Clamp pins the percent to 1 once timer reaches
        // waitTime, giving 1 - 1 = 0.
        if (progressBg.GetComponent<Image>().fillAmount == 0 && GameManager.instance.Capital >= useMoney)
        {
            darkBg.SetActive(false);
        }
        else
        {
            darkBg.SetActive(true);
        }
    }

    public void OnBeginDrag(BaseEventData data)
    {
        if (darkBg.activeSelf)
        {
            return;
        }

        PointerEventData pointerEventData = data as PointerEventData;

        curGameObject = GameObject.Instantiate(objectPrefab);
        curGameObject.transform.position = TranslateScreenToWorld(pointerEventData.position);
    }

    public void OnDrag(BaseEventData data)
    {
        if (curGameObject == null)
        {
            return;
        }
        PhoneHighlight.SetActive(true);
        PointerEventData pointerEventData = data as PointerEventData;

        curGameObject.transform.position = TranslateScreenToWorld(pointerEventData.position);
    }

    public void OnEndnDrag(BaseEventData data)
    {
        Debug.Log("OnEndDrag" + data);
        if (curGameObject == null)
        {
            return;
        }
        PhoneHighlight.SetActive(false);
        var pointer = data as PointerEventData;
        // The copy is destroyed before the hit test, which uses the pointer position rather than
        // the copy.
        Object.Destroy(curGameObject);

        Collider2D[] collider2Ds = Physics2D.OverlapPointAll(TranslateScreenToWorld(pointer.position));

        foreach (Collider2D collider in collider2Ds)
        {

            // Each overlapping Telephone collider charges useMoney and resets the cooldown
            // separately.
            if (collider.tag == "Telephone")
            {
                tipOnPhone.SetActive(true);
                curGameObject = null;

                GameManager.instance.ChangeCapital(-useMoney);
                timer = 0;
            }
        }
    }

    public static Vector3 TranslateScreenToWorld(Vector3 position)
    {

        Vector3 normalPosition = Camera.main.ScreenToViewportPoint(position);

        // Maps viewport 0..1 to world x -90..90 and y -60..70 with z 0; the screen centre maps to
        // (0, 5).
        return new Vector3(normalPosition.x * 180 - 90, normalPosition.y * 130 - 60);
    }


}
