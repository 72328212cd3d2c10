// Stand-in for the Unity engine (UnityEngine): namespaces the game's scripts import but use nothing from.
namespace UnityEngine.UI { }
namespace UnityEngine.Events { }
