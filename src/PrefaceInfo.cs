/// <summary>
/// The property name and the sort direction that Preface compares by. A struct, so the field in
/// Preface is usable without being created; its direction starts as none.
/// </summary>
public struct PrefaceInfo
{
    public string name;
    public Direction direction;

    /// <summary>
    /// none keeps the natural (ascending) order; desc reverses it.
    /// </summary>
    public enum Direction
    {
        none,
        desc
    }
}
