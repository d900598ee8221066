/*
 * Flies this object toward a target object over roughly timeToMove seconds, optionally along a
 * curve. Start fixes a constant speed and a starting direction. Each Update blends that direction
 * into the current direction to the target, moves, and pins z. After the move time it switches off
 * the trail and then the particles.
 */
using UnityEngine;

public class MoveGamobjectToTarget : MonoBehaviour 
{
	[SerializeField]
	public GameObject target;
	public bool directionIsCurved;
	public float timeToMove;
	private float speed;
	private float timeAllreadySpendMoving;
	private Transform targetTransform;
	private Transform thisTransform;
	private Vector3 directionToTarget;
	private Vector3 randomDirection;
	void Start()
	{
		timeAllreadySpendMoving = 0f;
		targetTransform = target.GetComponent<Transform>();
		thisTransform = gameObject.GetComponent<Transform>();
		// Speed is the starting distance divided by timeToMove. A curved path is longer than that
		// distance, so arrival can come after timeToMove.
		speed = (targetTransform.position - thisTransform.position).magnitude / timeToMove;
		//calculate random direction only one
		directionToTarget = (targetTransform.position - thisTransform.position).normalized;
		// Random.Range with ints excludes the upper bound, so the turn is -40 to 54 degrees about
		// Z. A result pointing left is replaced by straight down; otherwise, one pointing up is
		// replaced by straight right.
		int randomAngleChange = Random.Range(-40, 55);
		randomDirection = (Quaternion.Euler(0, 0, randomAngleChange) * directionToTarget).normalized;
		//here we should limit possible pineapple direction based on left and bottom field part 
		if (randomDirection.x < 0)
		{
			randomDirection = new Vector3(0,-1,0);
		}
		else if(randomDirection.y > 0)
		{
			randomDirection = new Vector3(1,0,0);
		}

		if(directionIsCurved == false)
		{
			// With a zero start direction, the blend in Update reduces to the direction to the
			// target.
			randomDirection = new Vector3(0,0,0);
		}

	}
	void Update()
	{	
		if(target != null)
		{
			//if object is at proper place stop particle system emission!!!
			Vector2 objectPos2 = new Vector2(thisTransform.position.x, thisTransform.position.y);
			Vector2 targetPos2 = new Vector2(targetTransform.position.x, targetTransform.position.y);
			float distanceToTarget = (objectPos2 - targetPos2).magnitude;
			// The trail switches off at timeToMove, and particle emission stops at 1.2 times that.
			if (timeAllreadySpendMoving > timeToMove * 1.2f && gameObject.GetComponent<ParticleSystem>() != null)
			{
				gameObject.GetComponent<ParticleSystem>().Stop();
			}
			if (timeAllreadySpendMoving > timeToMove * 1f && gameObject.GetComponent<TrailRenderer>() != null)
			{
				gameObject.GetComponent<TrailRenderer>().enabled = false;
			}
			directionToTarget = (targetTransform.position - thisTransform.position).normalized;

			// t rises from 0 to 1 over timeToMove and then stays at 1, so the start direction
			// fades out and the object heads straight at the target.
			float t = Mathf.Min(timeAllreadySpendMoving / timeToMove, 1);
			
			Vector3 currentDirection = (randomDirection*(1f - t) + directionToTarget*t).normalized;
			Vector3 stepThisFrame = speed * Time.deltaTime * currentDirection;

			thisTransform.position += stepThisFrame;

			//dirty idiocity just to stop from rolling
			thisTransform.position = new Vector3(thisTransform.position.x, thisTransform.position.y, -1f);
			timeAllreadySpendMoving += Time.deltaTime;
		}			
	}

}
