using UnityEngine;

/// <summary>
/// Slow-time pickup: for the player it slows time and gives 50 points, and for the nemesis it
/// speeds the nemesis up.
/// </summary>
public class A_PowerupSlowTime : A_Powerup
{
    int score = 50;

    
	void Start ()
    {
	
	}
    public override void ShowEffectOnPlayer()
    {
        manager.gm.SlowTime();
        manager.gm.IncreaseScore(score);
    }
    public override void ShowEffectOnNemesis()
    {
        manager.gm.SpeedNemesis();
    }

	void Update () 
	{
	
	}
}
