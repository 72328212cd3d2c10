/*
 * Abstract and empty; the four-player manager view derives from it.
 */
using UnityEngine;
using Invert.StateMachine;
using Invert.uFrame.Editor.ViewModelBinding;
#pragma warning disable 414, 168
public abstract class RondaManagerView : RondaManagerViewViewBase {
}
