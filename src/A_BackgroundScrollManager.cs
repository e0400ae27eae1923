/*
 * Initialises every background layer with the game manager and then moves all of them in Update by
 * the frame delta. On Awake it replaces 2D gravity with a copy whose x is -2, so simulated bodies
 * are pushed left as well as down.
 */
using UnityEngine;

public class A_BackgroundScrollManager : MonoBehaviour {
	public A_BackgroundLayer[] backgroundLayers;
	public A_GameManager gm;
	private Vector2 vNormalGravity;
	private Vector2 vMovementGravity;
	private float fMovementGravityX = -2f;


	void Awake()
	{
		vNormalGravity = Physics2D.gravity;
		vMovementGravity = vNormalGravity;
		vMovementGravity.x = fMovementGravityX;
		Physics2D.gravity = vMovementGravity;
	}

	// Use this for initialization
	void Start () {
		for (int i=0; i<backgroundLayers.Length; i++)
		{
			backgroundLayers[i].Init(gm);
		}
	}

	private void MoveBackgroundLayers(float fDeltaTime)
	{
		for (int i=0; i<backgroundLayers.Length; i++)
		{
			backgroundLayers[i].Move(fDeltaTime);
		}
	}
	
	// Update is called once per frame
	void Update () {
		MoveBackgroundLayers (Time.deltaTime);
	}
}
