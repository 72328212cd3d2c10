/*
 * Shows one room's details in labels that are refreshed every frame, and puts a password popup in
 * front of joining a private room.
 */
using UnityEngine;
using uFrame.MVVM;
using uFrame.MVVM.Views;
using Holoville.HOTween;

public class RoomViewViewBase : RoomViewBase
{
    public RoomViewViewBase()
    {

    }
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<RoomController>());
    }
    public override void Bind()
    {
        base.Bind();
    }
    protected override void Apply()
    {
        base.Apply();
        Room.Dirty = false;
    }
}
public class RoomView : RoomViewViewBase
{
    public UILabel labelName;
    public UILabel labelPlayerName;
    public UILabel labelNbPlayers;
    public UILabel labelLevel;
    public UILabel labelNbPlayersMax;
    public UILabel labelPoints;
    public UILabel labelType;

    public void Update ()
    {
        labelName.text = Room.roomName;
        labelPlayerName.text = Room.creatorName;
        // Shows the player count as current over maximum, for example "2 / 4".
        labelNbPlayers.text = Room.nbPlayers + " / " + Room.nbPlayersMax;
        labelType.text = Room.type;
        labelPoints.text = Room.points + "";
    }

    public override void ExecuteJoin()
    {
        if (Room.isPrivate)
        {
            PopUpPassword w = GameObject.Find("PopUpPassword").GetComponent<PopUpPassword>();
            w.roomTarget = this;


            // Joining a private room takes two calls. With an empty password field, the popup is
            // shown with this room as its target. Once a password has been entered, the next call
            // copies it into Room.password, hides the popup, clears the field and joins.
            if (w.password.value == string.Empty)
            {
                w.Show();
            }
            else
            {
                Room.password = w.password.value;
                w.Hide();
                w.password.value = string.Empty;
                base.ExecuteJoin();
            } 
        }
        else
        {
            base.ExecuteJoin();
        }

    }

}
