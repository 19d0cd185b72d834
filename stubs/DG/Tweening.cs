// Stand-in for the DOTween library: only the namespace that src's `using DG.Tweening;` lines name (no member
// is called). A namespace with no type is not kept in the built library, hence the one empty internal type.
namespace DG.Tweening {
	static class Namespace {
	}
}
