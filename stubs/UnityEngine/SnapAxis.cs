// Stands in for Unity's SnapAxis: the axes MathUtils picks from.
namespace UnityEngine {
    public enum SnapAxis {
        X,
        Y,
        Z
    }
}
