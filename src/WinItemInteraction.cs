/*
 * Reveals a hidden prize at a rotate point, optionally shows a speech bubble, then hands the prize
 * to the pet's WearItems after RotateInCameraTime seconds. Start hides the prize and its spin, and
 * HandleInteraction re-enables them.
 */
using UnityEngine;

public class WinItemInteraction : Interaction {
	public GameObject WinItem;
	public GameObject WinItemRotatePoint;
	[TextArea(3, 10)]
	public string MessageText;
	public UILabel SpeedBubbleLabel;

	private RotateAroundY winItemRotate;
	private WearItems wearItems;
	public float RotateInCameraTime = 3;

	// Use this for initialization
	void Start () {
		WinItem.SetActive(false);
		winItemRotate = WinItem.GetComponent<RotateAroundY>();
		if(winItemRotate != null)
		{
			winItemRotate.enabled = false;
		}
		wearItems = GameObject.Find("CharController").GetComponentInChildren<WearItems>();
		Debug.Log("wearItems " + wearItems);
	}
	
	public override void HandleInteraction()
	{
		Debug.Log("WinItemInteraction HandleInteraction");
		// Parenting comes before zeroing the local position so the prize lands exactly on the
		// rotate point.
		WinItem.transform.parent = WinItemRotatePoint.transform;
		WinItem.SetActive(true);
		if(winItemRotate != null)
		{
			winItemRotate.enabled = true;
		}
		WinItem.transform.localPosition = Vector3.zero;
		Invoke("PutItemOnPet", RotateInCameraTime);
		if(SpeedBubbleLabel != null && !string.IsNullOrEmpty(MessageText))
		{
			SpeedBubbleLabel.enabled = true;
			SpeedBubbleLabel.text = MessageText;
		}
		// The bubble is hidden after 5 seconds even when no message was shown.
		Invoke("HideBubble", 5);
	}
	
	void HideBubble()
	{
		if(SpeedBubbleLabel != null)
		{
			SpeedBubbleLabel.enabled = false;
		}
	}
	
	void PutItemOnPet()
	{
		// The spin component is removed before the prize is passed to WearItems, so the worn prize
		// no longer rotates.
		Destroy(winItemRotate);
		if(wearItems != null)
		{
			wearItems.StartMenuWearItem(WinItem);
		}
	}
}
