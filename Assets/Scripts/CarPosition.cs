/// <summary>
/// The lane a traffic car is placed in.
/// </summary>
public enum CarPosition
{
  Left,
  Center,
  Right
}
