/*
 * Slides this object along the X axis only, toward target. Update starts a delayed hunt once the X
 * gap reaches epsilon. After huntDelay seconds, LateUpdate moves the object, accelerating outside
 * decelerationRadius and slowing inside it. Within epsilon the state resets, so a later move of
 * the target starts a new delayed hunt.
 */
using UnityEngine;
using System.Collections;

public class MapHunter : MonoBehaviour 
{
    private float actualSpeed;

	public Transform target;
	
	private bool hunting = false;
	private bool huntInitiated = false;

    public float maxSpeed = 1.0f;
    public float minSpeed = 0.1f;
	public float acceleration = 0.01f;

	public float decelerationRadius = 1.0f;
	float epsilon = 0.1f;
	
	public float huntDelay = 2.0f;

	void Update ()
	{
		// huntInitiated stays true from here until the hunt ends, so no second coroutine starts
		// while one is waiting or running.
		if(!huntInitiated && target != null)
		{
			if(!isCloseEnough(epsilon))
			{
				huntInitiated = true;

				StartCoroutine(InitiateHunt());
			}
		}
	}

	IEnumerator InitiateHunt()
	{
        yield return new WaitForSeconds(huntDelay);

		hunting = true;
	}

	void LateUpdate()
	{
		if(target == null || !hunting)
		{
			return;
		}

		if(isCloseEnough(decelerationRadius))
		{
			actualSpeed -= acceleration;
		}
		else
		{
            actualSpeed += acceleration;
		}

		// The clamp keeps speed at least minSpeed, so the object never stalls. A fresh hunt starts
		// at 0 + 0.01, which is lifted to 0.1; inside the radius it loses 0.01 per frame but never
		// drops below 0.1.
		actualSpeed = Mathf.Clamp(actualSpeed, minSpeed, maxSpeed);
		float speed = target.position.x > transform.position.x ? actualSpeed : -actualSpeed;

        Vector3 pos = transform.position;
        pos.x += speed * Time.deltaTime;
        transform.position = pos;

		if(isCloseEnough(epsilon))
		{
			hunting = false;
			huntInitiated = false;
			actualSpeed = 0.0f;
		}
	}

	bool isCloseEnough(float range)
	{
		return Mathf.Abs(target.position.x - transform.position.x) < range;
	}
}
