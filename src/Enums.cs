/// <summary>
/// Option sets without behavior for game state, rope kinds, rope joints, colliders and axis-plane
/// constraints.
/// </summary>
public enum GameState
{
	Playing,
	NotPlaying
}


public enum BasicRopeTypes
{
	NONE,
	Line,
	Prefab,
	Mesh,
	Cloth	
}

public enum RopeAttachmentJointType
{
	Fixed,
	Hinge,
}

public enum RopeColliderType
{
	DEFAULT,
	Sphere,
	Capsule,
}

public enum RopeConstraint
{
	NONE,
	X_Y,
	Y_Z,
	Z_X,	
}

public enum GaAction
{
	START_GAME
}

public enum GaCategory
{
	GAME
}
