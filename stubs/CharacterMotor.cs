// Stand-in for Unity's standard-asset CharacterMotor: walks its transform along the input direction.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
    public Vector3 inputMoveDirection = Vector3.zero;
    public bool inputJump;
    const float walkSpeed = 6;

    public void Update() => transform.position += inputMoveDirection * walkSpeed * Time.deltaTime;
}
