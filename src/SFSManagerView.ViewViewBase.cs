/*
 * Declares the base for the SmartFox manager view. It resolves SFSManagerController for its model
 * and adds no bindings of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Invert.Common;
using Invert.Data;
using Invert.MVC;
using Invert.UIToolkit;

public class SFSManagerViewViewBase : SFSManagerViewBase
{
    public SFSManagerViewViewBase() : base()
    {

    }

    
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<SFSManagerController>());
    }

    public override void Bind()
    {
            base.Bind();
            
    }

    protected override void Apply()
    {
        base.Apply();
        // Clears the SFSManager model's Dirty flag after the base Apply.
        SFSManager.Dirty = false;
    }
}
