// Stands in for DOTween's namespace, which Bin.cs imports and uses nothing of.
namespace DG.Tweening { }
