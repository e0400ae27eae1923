using UnityEngine;

/// <summary>
/// Health pickup: adds 25 health to whoever takes it, plus 50 points when the player does.
/// </summary>
public class A_PowerupHealth : A_Powerup
{
    int health = 25;
    int score = 50;

    
	void Start ()
    {
	
	}
    public override void ShowEffectOnPlayer()
    {
        manager.gm.IncreaseHealth(health);
        manager.gm.IncreaseScore(score);
    }
    public override void ShowEffectOnNemesis()
    {
        manager.gm.IncreaseNemesisHealth(health);
    }

	void Update () 
	{
	
	}
}
