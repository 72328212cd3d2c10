// Stand-in for the uFrame MVVM framework: the namespaces that the game's files import but use
// nothing from (Controller and ISerializerStream live in Invert.Core and Invert.Data).
namespace Invert.MVC { }
namespace Invert.MVVM { }
namespace Invert.Common { }
namespace Invert.Core.GraphDesigner { }
namespace Invert.uFrame.MVVM { }
namespace Invert.uFrame.Editor { }
namespace Invert.uFrame.Editor.ViewModelBinding { }
namespace Invert.StateMachine { }
namespace Invert.uBehaviours { }
namespace Invert.UIToolkit { }
namespace Invert.uFrameEditor.Runtime { }
namespace uFrame.MVVM { }
namespace uFrame.MVVM.Views { }
namespace uFrame.MVVM.Services { }
namespace uFrame.IOC { }
namespace uFrame.Kernel { }
namespace uFrame.Attributes { }
