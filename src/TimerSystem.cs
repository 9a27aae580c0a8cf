using UnityEngine;
using UnityEngine.UI;

// The level's timer: receives GameManager.AddTime and ShowTime on the objects tagged "Thumb" and
// "TimerText", and shows on its Text.
public class TimerSystem : MonoBehaviour
{
	float time;

	public void AddTime(float seconds)
	{
		time += seconds;
		GetComponent<Text>().text = time.ToString();
	}

	public void ScaledTimerText(int value)
	{
		GetComponent<Text>().text = value.ToString();
	}
}
