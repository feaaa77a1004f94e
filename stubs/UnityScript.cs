// Stand-in for UnityScript's runtime library: the scripts import UnityScript.Lang but use nothing
// from it, so the namespace is declared empty.
namespace UnityScript.Lang { }
