/*
 * Flings a hit object away: each physics step it moves by xSpeed, ySpeed, zSpeed in world space
 * and spins by random angles picked at Start, then destroys its object after 3 seconds.
 */
using UnityEngine;
using System;

public class CarFly : MonoBehaviour
{
	private Vector3 angles;
	private float creationTime;
	public float xSpeed;
	public float ySpeed = 0.25f;
	public float zSpeed = 0.1f;

	private void Start()
	{
		this.angles = new Vector3(UnityEngine.Random.Range(-6f, 6f), UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(-6f, 6f));
		this.creationTime = Time.time;
	}

	private void FixedUpdate()
	{
		if (Time.time > this.creationTime + 3f)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
		else
		{
			base.transform.Translate(this.xSpeed, this.ySpeed, this.zSpeed, Space.World);
			base.transform.Rotate(this.angles);
		}
	}
}
