using UnityEngine;

public class PlayerSkills : MonoBehaviour
{
	// One skills object per player ID.
	public GameObject[] skills;

	public void Evolve()
	{
		for (int i = 0; i < skills.Length; i++)
			skills[i].SetActive(i == UserPrefs.playerID);
	}
}
