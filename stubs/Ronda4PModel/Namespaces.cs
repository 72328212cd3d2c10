// Stand-in for Ronda4PModel.Client, the four-player model library that three views import; they
// use nothing from it.
namespace Ronda4PModel.Client { }
