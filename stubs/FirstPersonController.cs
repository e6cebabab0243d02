// Plain stand-in for the engine's first-person controller: only the two flags the scripts switch.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
	public bool canControl = true;
}

public class FPSInputController : MonoBehaviour
{
	public bool horizontal;
}
