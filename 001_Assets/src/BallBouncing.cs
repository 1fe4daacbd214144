/*
 * Simulates a bouncing ball by hand: Start places it at startPos and derives the ground height
 * from the plane plus half the ball's height, and Update integrates gravity into velocity and
 * moves the ball, reflecting it at the ground.
 */
using UnityEngine;

public class BallBouncing : MonoBehaviour
{
	
	private Vector3 velocity;
	public Vector3 startPos;
	public Vector3 gravity;
	public Vector3 startingVelocity;
	public GameObject ball, plane;
	public float friction;
	private float Yoffset;
	private float ground;
		// Use this for initialization
	void Start ()
	{
		velocity = startingVelocity;
		ball.transform.position = startPos;
		Yoffset = ball.transform.localScale.y / 2;
		ground = plane.transform.position.y + Yoffset;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		velocity += gravity * Time.deltaTime;
		
		if(velocity.magnitude > 0.1f){
			// If the next step would reach the ground, y velocity is flipped, the whole vector is
			// scaled by friction (0.8 turns -5 into 4), and y is snapped to the ground.
			if(ball.transform.position.y + velocity.y * Time.deltaTime <= ground){
				
				velocity = new Vector3(velocity.x, velocity.y * -1, velocity.z);
				velocity = velocity * friction;
			
				ball.transform.position = new Vector3(ball.transform.position.x + velocity.x * Time.deltaTime , ground, ball.transform.position.z + velocity.z * Time.deltaTime);
			}else{
				ball.transform.position += velocity * Time.deltaTime;
			}
		
		
		}
		
		
	}
}
