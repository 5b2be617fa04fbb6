/*
 * Enumerates the four collision shape kinds: rectangle, ellipse, polygon and polyline.
 */
using UnityEngine;

namespace SuperTiled2Unity
{
    public enum CollisionShapeType
    {
        Rectangle,
        Ellipse,
        Polygon,
        Polyline,
    }
}
