/*
 * Ties the weight to a new anchor and owner, placing it at the anchor, then activating it, its
 * sound and its chain.
 */
using UnityEngine;

public class A_WeightsDouble : A_Weight 
{
	public void Tie( Transform _anchorPoint, bool _bDoesBelongToPlayer )
	{
		transform.position		= _anchorPoint.position;
		anchorPoint				= _anchorPoint;
		bDoesBelongToPlayer		= _bDoesBelongToPlayer;
		gameObject				.SetActive( true );
		Activate();
		
		soundManager	.UnSilence();
		enabled			= true;
		bIsActive		= true;
		chain			.gameObject.SetActive( true );
	}
	
	
}
