using UnityEngine;

/// <summary>
/// The avatars to choose from at sign-up, filled from the avatar views placed under it.
/// </summary>
public class AvatarsListView : AvatarsListViewBase
{
	public AvatarsListView()
	{
	}

	public override void Bind()
	{
		base.Bind();
		this.BindToViewCollection(() => AvatarsList._avatarsProperty).ViewFirst();
	}
}
