/*
 * Defines a scaling option enum whose only member is PreserveDimensions.
 */
using Android.Graphics;

namespace BusinessLibrary.ImageHelper
{
    public enum ScaleOptions
    {
        PreserveDimensions
    }
}
