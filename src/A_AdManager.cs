using UnityEngine;

/// <summary>
/// ShowAd and HideAd are static, so callers need no instance of this component.
/// </summary>
public class A_AdManager : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public static void ShowAd() {

	}

	public static void HideAd() {

	}
}
