/*
 * Alien class: LateAwake, which runs from Awake, and StartGame both enable shapeshifting and
 * rescan class counts. LateAwake also sets the player's weather to alien.
 */
using UnityEngine;
using PathologicalGames;

public class PlayerClassAliens : PlayerClass
{

    public override void StartGame()
    {        
        ClassPerkInits();
    }

    private void ClassPerkInits()
    {
        pID.EnableShapeshift();
        ScanAvailableClassDudes();
    }

    public override void LateAwake()
    {
        ClassPerkInits();

        EnvironmentManager.Instance.ChangePlayerWeatherTo(EnvironmentManager.Type.alien, pID.myPlayerNum, avt);
    }

   
}
