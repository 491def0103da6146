using UnityEngine;

namespace Code.Game.OfficeGame.Location
{
    /// <summary>
    /// A segment of the level, named by its location id.
    /// </summary>
    public class LocationSegment : MonoBehaviour
    {
        public LocationIDs locationID;
    }
}
