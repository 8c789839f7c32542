/*
 * Dresses a character from the start menu by sorting each item by tag into the hat, glasses or
 * moustache slot, attaching it to that slot's point and scaling it by the slot's ratio. Static
 * fields keep one current item per slot, shared by every WearItems instance, and a slot's previous
 * item is hidden when a different one takes it. Items with any other tag are only logged.
 */
using UnityEngine;

public class WearItems : MonoBehaviour
{
    public static GameObject CurrentHat;
    public static GameObject CurrentGlasses;
    public static GameObject CurrentMoustache;

    public float HatResizeRatio;
    public float GlassesRatio;
    public float MoustacheRatio;
    public GameObject WearHatPoint;
    public GameObject WearGlassesPoint;
    public GameObject WearMoustachePoint;

    void Start()
    {
    }

    public void StartMenuWearItem(GameObject item)
    {
        Debug.Log("WearItem " + item.name);

        if (item.tag == "WearItemHat")
        {
            // Wearing the current item again skips the hide, so it stays visible and is just
            // re-snapped.
            if (CurrentHat != null && CurrentHat != item) CurrentHat.SetActive(false);
            CurrentHat = item;
            item.transform.parent = WearHatPoint.transform;
            // Scale is set in the point's local space, so a ratio of 0.5 gives (0.5, 0.5, 0.5).
            item.transform.localScale = new Vector3(HatResizeRatio, HatResizeRatio, HatResizeRatio);
            // Zeroing local position and rotation seats the item exactly on the wear point.
            item.transform.localPosition = Vector3.zero;
            item.transform.localEulerAngles = Vector3.zero;
        }

        if (item.tag == "WearItemGlasses")
        {
            if (CurrentGlasses != null && CurrentGlasses != item) CurrentGlasses.SetActive(false);
            CurrentGlasses = item;
            item.transform.parent = WearGlassesPoint.transform;
            item.transform.localScale = new Vector3(GlassesRatio, GlassesRatio, GlassesRatio);
            item.transform.localPosition = Vector3.zero;
            item.transform.localEulerAngles = Vector3.zero;
        }

        if (item.tag == "WearItemMoustache")
        {
            if (CurrentMoustache != null && CurrentMoustache != item) CurrentMoustache.SetActive(false);
            CurrentMoustache = item;
            item.transform.parent = WearMoustachePoint.transform;
            item.transform.localScale = new Vector3(MoustacheRatio, MoustacheRatio, MoustacheRatio);
            item.transform.localPosition = Vector3.zero;
            item.transform.localEulerAngles = Vector3.zero;
        }
    }
}
