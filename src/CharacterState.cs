/// <summary>
/// The movement state AnimationControl keeps for the hero.
/// </summary>
public enum CharacterState {
	Running = 0,
}
