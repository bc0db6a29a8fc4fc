// Stand-in for the standard assets' CharacterMotor: the scripts only enable and disable it, and
// the CharacterController moves the zombies.
public class CharacterMotor : UnityEngine.MonoBehaviour
{
}
