/// <summary>
/// The cars the player can drive.
/// </summary>
public enum PlayerCars
{
  MURCILAGO,
  MITSUBISHIL200,
  NYPDFORDNEW
}
