/*
 * Property attribute with no parameters or data, so its presence alone acts as the marker.
 */
namespace UnityEngine.PostProcessing
{
    public sealed class TrackballGroupAttribute : PropertyAttribute
    {
        public TrackballGroupAttribute()
        {
        }
    }
}
