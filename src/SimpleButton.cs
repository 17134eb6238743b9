using UnityEngine;

public class SimpleButton : MonoBehaviour
{
	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
