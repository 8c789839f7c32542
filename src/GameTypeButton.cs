/*
 * Stores the chosen type in static Game.GameType, so it outlives the load of the Game scene.
 */
using UnityEngine;

public class GameTypeButton : MonoBehaviour 
{
    public Game.GameTypeEnum GameType;

    void OnClick()
    {
        Game.GameType = GameType;
        Application.LoadLevel("Game");
    }
}
