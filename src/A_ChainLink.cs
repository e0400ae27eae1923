using UnityEngine;

/// <summary>
/// Typed so Chain can instantiate the prefab as A_ChainLink.
/// </summary>
public class A_ChainLink : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
