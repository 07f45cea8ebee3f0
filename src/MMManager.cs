/*
 * Starts the bookMusic track as soon as this component starts.
 */
using UnityEngine;

public class MMManager : MonoBehaviour 
{
	void Start()
	{
		AudioController.PlayMusic("bookMusic");
	}
}
