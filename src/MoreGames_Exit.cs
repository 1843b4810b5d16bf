using UnityEngine;
using UnityEngine.UI;

public class MoreGames_Exit : MonoBehaviour {
	/// <summary>
	/// Needs at least two entries.
	/// </summary>
	public GameObject[] OtherObjs;


	
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public void Destroy_this()
	{
		// Hides via alpha and stops taking input; the object stays active.
		this.gameObject.GetComponent<CanvasGroup>().alpha=0;
		this.gameObject.GetComponent<CanvasGroup>().interactable=false;
		this.gameObject.GetComponent<CanvasGroup>().blocksRaycasts=false;

		OtherObjs[0].SetActive(true);
		OtherObjs[1].GetComponent<RectTransform>().localScale=new Vector3(1,1,1);
	}
}
