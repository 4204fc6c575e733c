/*
 * Holds the scene references to the canvas and each panel that the state classes show and hide.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public Canvas UICanvas;
    public UI_PreMenu premenu;
    public UI_Menu menu;
    public UI_InGame inGame;
    public UI_EndGame endGame;
    public UI_Leaderboard leaderboard;
}
