/*
 * Tracks which location segment the player is in by reacting to trigger enter and exit events from
 * objects that carry a LocationSegmentTrigger, keeping both the current segment and the one before
 * it.
 */
using Code.Infrastructure.Camera;
using Reflex.Attributes;
using ObservableCollections;
using UnityEngine;

namespace Code.Game.OfficeGame.Location
{
    public class PlayerLocationChecker : MonoBehaviour
    {
        [Inject] private CameraStateMachine _cameraStateMachine;
        
        private LocationSegment _currentSegment;
        private LocationSegment _previousSegment;

        private void OnTriggerEnter(Collider other)
        {
            if (!other.TryGetComponent(out LocationSegmentTrigger segmentTrigger))
                return;
            
            Debug.Log("Entered " + segmentTrigger.segment.locationID);
            
            // Entering a segment moves the current one into previous, so overlapping segments keep
            // a fallback.
            _previousSegment = _currentSegment;
            _currentSegment = segmentTrigger.segment;
        }

        private void OnTriggerExit(Collider other)
        {
            if (!other.TryGetComponent(out LocationSegmentTrigger segmentTrigger))
                return;
            
            Debug.Log("Exited " + segmentTrigger.segment.locationID);

            // Exiting any segment other than the current one changes nothing. Leaving the current
            // one swaps the two: after entering A, entering B, then exiting B, A is current and B
            // is previous.
            if (_currentSegment != segmentTrigger.segment)
                return;
            
            (_currentSegment, _previousSegment) = (_previousSegment, _currentSegment);
        }
    }
}
