using UnityEngine;

public class ReferenceScript : MonoBehaviour
{
	public GameObject effect;

	// Puts a copy of the effect into the scene where this object stands.
	public void InstantiateEffect()
	{
		GameObject copy = Instantiate(effect);
		copy.transform.position = transform.position;
	}
}
