using UnityEngine;

/// <summary>
/// The marker of a clicked destination; it goes away after a short time.
/// </summary>
public class DestinationPoint : MonoBehaviour
{
	private const float LIFE_TIME = 0.5f;

	private float _age;

	public static DestinationPoint Create(Vector3 pos)
	{
		DestinationPoint dp = new GameObject("destination point", typeof(DestinationPoint)).GetComponent<DestinationPoint>();
		dp.transform.position = pos;
		return dp;
	}

	public void Update()
	{
		_age += Time.deltaTime;
		if (_age >= LIFE_TIME)
			Destroy(gameObject);
	}
}
