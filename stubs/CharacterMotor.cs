// A stand-in for the character motor of the engine's standard character assets, not the asset:
// TutorialConsole only switches it off and on.
using UnityEngine;

public class CharacterMotor : MonoBehaviour {
}
