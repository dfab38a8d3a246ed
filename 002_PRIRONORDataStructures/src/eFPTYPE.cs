/*
 * Enums for feature point origin, link direction and color; colors use the character codes of
 * their letters, and none is -1.
 */
using PRIRONOR;
using PRIRONOR.MathBase;
namespace PRIRONOR.DataStructures
{
    public enum eFPType
    {
        measured,
        calculated
    }
    public enum eFPLinkType
    {
        Zero, Backward, Forward, DoubleLinked
    }
    public enum eColorCode
    {
        none = -1, R = 'R', G = 'G', B = 'B', W = 'W'

    }
}
