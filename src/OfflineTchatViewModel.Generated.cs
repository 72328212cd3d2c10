/*
 * Holds offline chat state: a text string and a showMessages flag, each in a P<T> property object
 * keyed by the same name it is serialized under, plus an AddMessage command. Unlike the other view
 * models here, WireCommands builds AddMessage with CommandWith<string>, so the controller's
 * AddMessage receives only the string and not this view model. The parent game-manager reference
 * is neither registered nor serialized.
 */
using Invert.Core.GraphDesigner;
using System.Collections.Generic;
using Invert.MVVM;

[DiagramInfo("Ronda")]
public class OfflineTchatViewModel : ViewModel
{
    public readonly P<string> _textProperty;
    public readonly P<bool> _showMessagesProperty;
	private ICommand _AddMessage;
	private RondaOfflineGameManagerViewModel _ParentRondaOfflineGameManager;
	
    public OfflineTchatViewModel()
    {
        _textProperty = new P<string>( this, "text" );
        _showMessagesProperty = new P<bool>( this, "showMessages" );
    }

    public OfflineTchatViewModel(OfflineTchatControllerBase controller)
        : this()
    {
        this.Controller = controller;
    }
	
	public virtual string text
	{
		get
		{
			return _textProperty.Value;
		}
		set
		{
		    _textProperty.Value = value;
		}
	}


	public virtual bool showMessages
	{
		get
		{
			return _showMessagesProperty.Value;
		}
		set
		{
		    _showMessagesProperty.Value = value;
		}
	}

	public virtual ICommand AddMessage
	{
		get
		{
			return _AddMessage;
		}
		set
		{
			_AddMessage = value;
		}
	}

	public virtual RondaOfflineGameManagerViewModel ParentRondaOfflineGameManager
	{
		get
		{
			return _ParentRondaOfflineGameManager;
		}
		set
		{
			_ParentRondaOfflineGameManager = value;
		}
	}
	
	protected override void WireCommands( Controller controller  )
	{
		// The controller must be an OfflineTchatControllerBase, since c is dereferenced at once to
		// get AddMessage.
		var c = controller as OfflineTchatControllerBase;
		AddMessage = new CommandWith<string>(c.AddMessage );
	}
	
	public override void Unbind()
	{
		base.Unbind();
	}

    protected override void FillProperties(List<ViewModelPropertyInfo> list)
    {
		base.FillProperties( list );
        list.Add(new ViewModelPropertyInfo( _textProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo( _showMessagesProperty, false, false, false));
    }
	
	protected override void FillCommands( List<ViewModelCommandInfo> list )
    {
		base.FillCommands( list );
        list.Add(new ViewModelCommandInfo("AddMessage", this.AddMessage ));
    }

    public override void Write(ISerializerStream stream)
    {
		base.Write( stream );
        // Keys and order here must match Read, which restores text and then showMessages.
        stream.SerializeString( "text", text );
        stream.SerializeBool( "showMessages", showMessages );
    }

    public override void Read(ISerializerStream stream)
    {
		base.Read( stream );
        text = stream.DeserializeString( "text" );
        showMessages = stream.DeserializeBool( "showMessages" );
    }
}
