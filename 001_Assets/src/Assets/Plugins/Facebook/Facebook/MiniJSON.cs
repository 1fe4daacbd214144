// BaseScreenAdmin names this namespace of the Facebook SDK in a using line and takes nothing from it.
namespace Facebook.MiniJSON { }
