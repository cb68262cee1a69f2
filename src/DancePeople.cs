/*
 * Plays the dance animation from a random starting point. WalkToTarget switches the character to
 * walking along the given points, steering toward the current point each frame and deactivating
 * the object after the last point.
 */
using UnityEngine;
using System;

public class DancePeople : MonoBehaviour {
	public string[] danceArray;
	public Transform[] walkPoints;
	public int nowPoint;
	public bool walkToTarget = false;
	void Start () {
		PlayDance ();
	}

	void  PlayDance()
	{
		// A random normalized start time between 0 and 0.9 puts dancers that start together out of
		// step.
		GetComponent<Animator> ().Play ("dance", -1, UnityEngine.Random.Range (0.0f, 0.9f));
	}

	public void  WalkToTarget(Transform[] points)
	{
		walkPoints = points;
		walkToTarget = true;
		GetComponent<Animator> ().CrossFade ("IdleWalk", 0.1f);

		// A positive local x relative to the last point starts the walk at the second to last
		// point. Otherwise the character moves to the first point, drops onto whatever the
		// downward ray hits, and keeps its current nowPoint.
		if(walkPoints[walkPoints.Length-1].InverseTransformPoint(this.transform.position).x > 0)
		{
			nowPoint = walkPoints.Length-2;
		}else{
			transform.position = new Vector3(walkPoints[0].position.x , transform.position.y , walkPoints[0].position.z);

			RaycastHit hit;
			if(Physics.Raycast(transform.position , -transform.up ,out hit)){
				transform.position = hit.point;
			}
		}
	}

	void SetSpeed()
	{
		GetComponent<Animator> ().speed = 1;
	}

	void Update()
	{
		if (walkToTarget) {

			// Only the yaw toward the target is kept. The old rotation is restored, then turned
			// toward that yaw by at most 300 degrees per second.
			Quaternion old = transform.rotation;
			transform.forward = walkPoints [nowPoint].position - transform.position;
			Vector3 heading = new Vector3 (0.0f, this.transform.eulerAngles.y, 0.0f);
			transform.rotation = old;
			transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.Euler (heading), 300.0f * Time.deltaTime);

			transform.Translate (0.0f, 0.0f, 1.0f * Time.deltaTime);

            if (nowPoint == walkPoints.Length - 1)
            {
                transform.Translate(0.0f, 0.5f * Time.deltaTime, 0.0f);
            }

            // Arrival is measured on the ground plane, within 0.3 units.
            if (Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(walkPoints[nowPoint].position.x, walkPoints[nowPoint].position.z)) < 0.3f)
            {
                nowPoint++;
                if (nowPoint == walkPoints.Length - 1)
                {
                    GetComponent<Animator>().CrossFade("UphillWalk", 0.5f);
                }

                if (nowPoint == walkPoints.Length)
                {
                    walkToTarget = false;
                    gameObject.SetActive(false);
                }
                
            }
		}
	}
}
