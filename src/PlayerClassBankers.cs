/*
 * Bankers class only changes the weather: LateAwake sets it to city, and StartGame does nothing.
 */
using UnityEngine;
using PathologicalGames;

public class PlayerClassBankers : PlayerClass
{
    int waveskip;

    public override void StartGame()
    {
    }

    public override void LateAwake()
    {
        EnvironmentManager.Instance.ChangePlayerWeatherTo(EnvironmentManager.Type.city, pID.myPlayerNum, avt);
    }
}
