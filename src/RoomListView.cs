/*
 * Keeps room entries laid out in a UI grid. Each added room view is placed into the grid with a
 * reset transform, and each removed one is taken out of the grid before the base class destroys
 * it.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Util;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;



public class RoomListView:RoomListViewViewBase
{
	public UIScrollView scrollView;
	public UIGrid grid;
	
	public override void Awake()
	{
				base.Awake();
	}
	
	public override void roomsRemoved(RoomViewBase item)
	{
		// The view is detached and hidden before base.roomsRemoved destroys it, so the grid stops
		// laying it out right away.
		if (item != null && item.gameObject != null) {
			grid.RemoveChild(item.gameObject.transform);
			item.gameObject.SetActive(false);
		}
		
		// Called even when item is null, so the remaining entries are re-laid out in every case.
		grid.Reposition();
		
		
		base.roomsRemoved(item);
		
		
	}
	
	public override void roomsAdded(RoomViewBase item)
	{
		
			base.roomsAdded(item);
		
		
		// Parents the new room view into the grid after base.roomsAdded has recorded it in
		// _roomsList.
		grid.AddChild(item.gameObject.transform);
		
		// Resets the local transform to unit scale, zero rotation and the origin, so the entry
		// starts from a neutral state before Reposition places it.
		item.gameObject.transform.localScale       = new Vector3( 1f, 1f, 1f);
		item.gameObject.transform.localEulerAngles = new Vector3( 0f, 0f, 0f);
		item.gameObject.transform.localPosition    = new Vector3( 0f, 0f, 0f);
		
		grid.Reposition();
	
	}
	
	public override ViewBase CreateroomsView(RoomViewModel value) { return base.CreateroomsView(value); }

}
