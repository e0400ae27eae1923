/*
 * At Start it builds iSize link instances stacked upward. Reshape then lays the links along a
 * delta vector, stretches the chain when the links can't span that distance, and tilts alternate
 * links the opposite way to look slack. Reshape indexes the link array, so Start must run before
 * it.
 */
using UnityEngine;

public class A_Chain: MonoBehaviour
{
	public A_ChainLink chainLinkPrefab;
	private A_ChainLink[] chainLinks;
	public int iSize = 10;
	
	private float fLinkLength = 0.5f;
	private bool bDoesLocalScaleEqual1 = true;

	public void Disable()
	{
		gameObject.SetActive (false);
	}

	// Use this for initialization
	void Start ()
	{
		chainLinks = new A_ChainLink[iSize];
		Vector3 vSpawnPos = new Vector3 (0, 0, 0);
		for (int i=0; i<iSize; i++)
		{
			chainLinks[i] = Instantiate(chainLinkPrefab, transform.position + vSpawnPos, transform.rotation) as A_ChainLink;
			vSpawnPos.y += fLinkLength;
			chainLinks[i].transform.parent = transform;
			chainLinks[i].name = "Link " + i;
		}
	}

	public void Reshape(Vector3 vDelta, float fChainZRotationDeg)
	{
		float fRightAngleLength = vDelta.magnitude / iSize;
		vDelta.z = 1f;

		// If each link's share of the span is longer than a link, the chain's y scale is
		// stretched. For example, a delta length of 10 over 10 links gives 1 per link, so the
		// scale becomes 1/0.5 = 2.
		if (fRightAngleLength > fLinkLength)
		{
			transform.localScale = new Vector3 (1, fRightAngleLength / fLinkLength, 1);
			bDoesLocalScaleEqual1 = false;
		}
		else if (!bDoesLocalScaleEqual1)
		{
			transform.localScale = new Vector3 (1, 1, 1);
			bDoesLocalScaleEqual1 = true;
		}

		float fMaxChainLength = fLinkLength * transform.localScale.y;
		fRightAngleLength = Mathf.Clamp(fRightAngleLength, 0, fMaxChainLength - float.Epsilon);

		// The arc-cosine of the span over the stretched link length gives the tilt. A zero span
		// gives 90°, and a span near the full length gives almost 0°. The clamp keeps the ratio
		// below 1.
		float fDegRotation = Mathf.Acos (fRightAngleLength / fMaxChainLength) * Mathf.Rad2Deg;
		int i = 0;

		Quaternion qRotBetweenLinks = Quaternion.Euler(0, 0, fDegRotation);
		Quaternion qRotBetweenLinksOpposite = Quaternion.Euler(0, 0, -fDegRotation);
		for (i=0; i<iSize; i++)
		{
			float fLerpVal = ((float)i / iSize);
			chainLinks[i].transform.position = Vector3.Lerp(transform.position, transform.position + vDelta, fLerpVal);
			
			chainLinks[i].transform.localRotation = ((i % 2) == 0)?qRotBetweenLinks:qRotBetweenLinksOpposite;
		}
	}
	
	// Update is called once per frame
	void Update () {

	}
}
