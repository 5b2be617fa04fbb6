namespace SuperTiled2Unity
{
    // I know this could be 'nicer' using a base class.
    // There is an order to this however - the same as in tiled
    public enum MapOrientation
    {
        /// <summary>
        /// Member order follows Tiled, so reordering would change the numeric values these map to.
        /// </summary>
        Orthogonal,
        Isometric,
        Staggered,
        Hexagonal,
    };

    public enum MapRenderOrder
    {
        Right_Down,
        Right_Up,
        Left_Down,
        Left_Up
    };

    public enum StaggerAxis
    {
        X,
        Y
    };

    public enum StaggerIndex
    {
        Even,
        Odd
    };
}
