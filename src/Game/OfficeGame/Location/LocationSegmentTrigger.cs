using UnityEngine;

namespace Code.Game.OfficeGame.Location
{
    /// <summary>
    /// Sits on a segment's trigger collider, so that the player's location checker knows the segment it enters.
    /// </summary>
    public class LocationSegmentTrigger : MonoBehaviour
    {
        public LocationSegment segment;
    }
}
