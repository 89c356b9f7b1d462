// Stand-in for the Boo.Lang runtime namespace: the scripts name it in a using line and use nothing of it.
namespace Boo.Lang {
}
