using UnityEngine;

/// <summary>
/// Holds no state and exposes no members beyond its constructor.
/// </summary>
public class AvatarsList
{
	public AvatarsList()
	{
	}
}
