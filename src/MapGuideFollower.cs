/*
 * Moves this transform toward guideToFollow in LateUpdate. The first time it is farther than 0.1
 * units away it snaps straight there; after that it steps toward the guide until within range
 * again.
 */
using UnityEngine;

public class MapGuideFollower : MonoBehaviour 
{
	public Transform guideToFollow;

	public float maxSpeed = 0.1f;

	private float closeEnoughDistance = 0.1f;
	private bool initSnap = true;

	private Transform myTr;

	private void Awake () 
	{
		myTr = transform;
	}

	private void LateUpdate () 
	{
		if(IsCloseEnough())
		{
			return;
		}

		if(initSnap)
		{
			myTr.position = guideToFollow.position; 
			initSnap = false;
			
			return;
		}

		// maxSpeed is a distance per frame, not scaled by Time.deltaTime.
		myTr.position = Vector3.MoveTowards(myTr.position, guideToFollow.position, maxSpeed);
	}

	private bool IsCloseEnough()
	{
		return Vector3.Distance(myTr.position, guideToFollow.position) <= closeEnoughDistance;
	}
}
