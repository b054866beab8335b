/*
 * Army class turns a smash into an encage. While the skill is active and TryEncage succeeds, it
 * records the action, stops the person and throws it backwards and upwards, then triggers the
 * cooldown.
 */
using UnityEngine;
using PathologicalGames;

public class PlayerClassArmy : PlayerClass
{
    int resurrections;

    GameObject resurrectGo;
    GameObject resurrectFX;
    string resurrectSFX = "resurrect08";

    public override void DoSmashed(People scr)
    {
        if (dead)
        {
            return;
        }

        if (destroyed == true)
        {
            return;
        }

        if (cooldownMode != CoolDown.active)
        {
            return;
        }
        if (scr.TryEncage())
        {
            pID.ActionType();
            StatisticsManager.ClassActionTriggered(avt, pID.myPlayerNum);
            scr.rb.velocity = Vector3.zero;
            Vector3 pushDirection = new Vector3(GRND.Range(-8, -2), GRND.Range(2, 3), GRND.Range(-2, 2));
            float multi = 200f;
            float spread = 5.1f;
            // Before the throw, the person is moved 0.5 units back; the force is applied at a
            // point up to 5.1 units off centre so it also spins.
            scr.rb.MovePosition(scr.rb.position + new Vector3(-0.5f, 0, 0));

            scr.rb.AddForceAtPosition(pushDirection * multi, transform.position + new Vector3(GRND.Range(-spread, spread), GRND.Range(-spread, spread), GRND.Range(-spread, spread)));
            TriggerCooldown();
        }
    }

    public override void StartGame()
    {
    }

    public override void LateAwake()
    {
        EnvironmentManager.Instance.ChangePlayerWeatherTo(EnvironmentManager.Type.alien, pID.myPlayerNum, avt);
    }
}
