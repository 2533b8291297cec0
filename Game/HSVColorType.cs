/*
 * Four colour kinds: Red is 0 and the rest follow as 1 to 3.
 */
using SE3D;
public enum HSVColorType
{
    Red = 0,
    Blue,
    Violet,
    green,
}
