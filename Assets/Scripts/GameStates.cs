/// <summary>
/// State of the race screen; GameGUI draws the HUD, pause or game-over menu by it.
/// </summary>
public enum GameStates
{
  RUNNING,
  PAUSED,
  OVER,
  LOADING
}
