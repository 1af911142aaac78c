/// <summary>
/// Which way a traffic car changes lane, or Static for one that stands still.
/// </summary>
public enum CarDirection
{
  Right,
  Left,
  Static,
  Normal
}
