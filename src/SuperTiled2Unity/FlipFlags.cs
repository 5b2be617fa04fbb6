/*
 * Flip bit flags plus named combinations that sum the bits, so DV_ is 1+2=3.
 */
using UnityEngine;

namespace SuperTiled2Unity
{
    public enum FlipFlags
    {
        None = 0,
        Diagonal = 1,
        Vertical = 2,
        Horizontal = 4,
        D__ = 1,
        DV_ = 3,
        D_H = 5,
        DVH = 7,
        _V_ = 2,
        _VH = 6,
        __H = 4
    }
}
