// the physics layers the scripts compare with
public enum Layer {
	player = 8,
	MovingActor = 9,
	Item = 11,
	IgnoreColliders = 18,
	AiViewColliders = 19
}
