/*
 * Flies the camera as a free spectator while battle mode is active. EnterState binds the input
 * callbacks, which store the latest movement and look vectors, and LateUpdate turns those vectors
 * into a yaw/pitch rotation and a collision-aware move. Each frame the position is first pushed
 * out of overlapping colliders, then swept along the move with a sphere cast that slides along up
 * to two surfaces. A trigger sphere on the camera object is the shape used for the penetration
 * tests, so EnterState has to run before LateUpdate does. ExitState unbinds the four handlers that
 * EnterState bound.
 */
using System;
using Code.Infrastructure.Camera;
using Code.Infrastructure.Camera.CameraStates;
using Code.Infrastructure.Generators;
using Code.Infrastructure.Input;
using Code.Infrastructure.Utils;
using Code.Infrastructure.Utils.Extension;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Code.Game.OfficeGame.BattleMode
{
    [State(typeof(CameraMode), typeof(CameraStateMachineContext), ManualInherit = true)]
    public class CameraBattleModeState : BaseCameraState
    {
        /// <summary>
        /// Look sensitivity scales the raw look delta every frame, so a delta of 10 on x turns the
        /// yaw by 10 × 0.1 = 1 degree.
        /// </summary>
        [Header("Look Settings")]
        private float _sensitivityX = 0.1f;
        private float _sensitivityY = 0.1f;

        [Header("Spectator Flight Settings")] 
        private float _moveSpeed = 12.0f;
        /// <summary>
        /// Accumulated yaw in x and pitch in y, in degrees. EnterState seeds them from the camera's
        /// current rotation, so entering the mode does not snap the view.
        /// </summary>
        private Vector2 _rotation = Vector2.zero;
        /// <summary>
        /// Latest look and move input, written by the input callbacks and zeroed on cancel.
        /// LateUpdate reads them every frame, so held input keeps applying until it is cancelled.
        /// </summary>
        private Vector2 _mouseDelta;
        private Vector2 _movement;
        private float _verticalMovement;

        // Movement/collision params
        private float _cameraRadius = 0.25f;
        /// <summary>
        /// ~0 selects every layer. All the queries pass QueryTriggerInteraction.Ignore, so they
        /// only hit non-trigger colliders.
        /// </summary>
        private LayerMask _obstacleMask = ~0;
        /// <summary>
        /// Gap kept between the camera sphere and surfaces. It is added to penetration pushes and
        /// subtracted from cast hits, so the sphere rests just outside colliders rather than
        /// touching them.
        /// </summary>
        private const float SKIN_WIDTH = 0.015f;
        /// <summary>
        /// Caps the sweep iterations per frame: one straight move, one slide along the first
        /// surface, and one along the crease between two surfaces.
        /// </summary>
        private const int MAX_SLIDE_BOUNCES = 3;

        // Pre-allocated buffers/components
        private readonly Collider[] _overlapBuffer = new Collider[8];
        /// <summary>
        /// Trigger collider on the camera, used as the query shape for Physics.ComputePenetration;
        /// EnsureDummySphere creates or finds it.
        /// </summary>
        private SphereCollider _dummySphere;

        public CameraBattleModeState(CameraStateMachineContext context) : base(context) { }
        public override CameraMode MyState => CameraMode.BattleMode;
        
        
        public override UniTask EnterState()
        {
            // Movement and look are each bound on both performed and cancelled, so the stored
            // vector returns to zero when the input stops.
            Context.InputService.BindActionPerformed((int)ActionMappings.BattleMode, (int)BattleModeActions.Movement, SetMovement);
            Context.InputService.BindActionCancelled((int)ActionMappings.BattleMode, (int)BattleModeActions.Movement, ResetMovement);
            
            Context.InputService.BindActionPerformed((int)ActionMappings.BattleMode, (int)BattleModeActions.Watchment,LookPerformed);
            Context.InputService.BindActionCancelled((int)ActionMappings.BattleMode, (int)BattleModeActions.Watchment,LookCancelled);

            var camTransform = Context.cameraLoadedData.Camera.transform;

            // Unity reports euler x in the range 0..360, so any pitch above 180 is mapped to a
            // negative value. For example, 350 becomes -10, which keeps it inside the ±89.9 clamp
            // instead of being clamped to 89.9.
            var euler = camTransform.rotation.eulerAngles;
            _rotation.x = euler.y;
            _rotation.y = (euler.x > 180f) ? euler.x - 360f : euler.x;

            
            // Keeps the near clip plane inside the 0.25 collision sphere: any value at or above
            // 0.25 is lowered to 0.05, and smaller values are left as they are.
            if (Context.cameraLoadedData.Camera.nearClipPlane >= _cameraRadius)
            {
                Context.cameraLoadedData.Camera.nearClipPlane = 0.05f;
            }

            // Must happen before the first LateUpdate, because Depenetrate passes _dummySphere to
            // ComputePenetration.
            EnsureDummySphere(camTransform);
            
            return UniTask.CompletedTask;
        }

        /// <summary>
        /// Leaves the stored input vectors and the camera collider in place. On the next entry the
        /// collider is reused, because EnsureDummySphere returns early once it is set.
        /// </summary>
        public override UniTask ExitState()
        {
            Context.InputService.UnbindActionPerformed((int)ActionMappings.BattleMode, (int)BattleModeActions.Movement, SetMovement);
            Context.InputService.UnbindActionCancelled((int)ActionMappings.BattleMode, (int)BattleModeActions.Movement, ResetMovement);
            
            Context.InputService.UnbindActionPerformed((int)ActionMappings.BattleMode, (int)BattleModeActions.Watchment,LookPerformed);
            Context.InputService.UnbindActionCancelled((int)ActionMappings.BattleMode, (int)BattleModeActions.Watchment,LookCancelled);

            return UniTask.CompletedTask;
        }

        private void SetMovement(InputAction.CallbackContext obj)
        {
            _movement = obj.ReadValue<Vector2>();
        }

        private void ResetMovement(InputAction.CallbackContext obj)
        {
            _movement = Vector2.zero;
        }

        private void LookCancelled(InputAction.CallbackContext obj)
        {
            _mouseDelta = Vector2.zero;
        }

        private void LookPerformed(InputAction.CallbackContext obj)
        {
            _mouseDelta = obj.ReadValue<Vector2>();
        }

        public override void Update()
        {

        }

        /// <summary>
        /// Does the whole camera step after the regular updates: apply the look input, build the
        /// move from the new orientation, depenetrate, then sweep.
        /// </summary>
        public override void LateUpdate()
        {
            var camTransform = Context.cameraLoadedData.Camera.transform;
            float dt = Time.unscaledDeltaTime;
            
            // Positive look y lowers _rotation.y. Because a positive Euler x pitches the view
            // down, moving the mouse up tilts the view up.
            _rotation.x += _mouseDelta.x * _sensitivityX;
            _rotation.y -= _mouseDelta.y * _sensitivityY;

            // Clamping just short of ±90 keeps the view from flipping over the pole.
            _rotation.y = Mathf.Clamp(_rotation.y, -89.9f, 89.9f);
            
            camTransform.rotation = Quaternion.Euler(_rotation.y, _rotation.x, 0);

            // Uses the camera's own forward and right, pitch included, so forward input while
            // looking down moves the camera downward.
            Vector3 moveVector = (camTransform.forward * _movement.y) + (camTransform.right * _movement.x);

            // Only vectors longer than 1 are normalized. A diagonal of (1,1), with length about
            // 1.41, is cut to 1, while partial input such as 0.5 keeps its lower speed.
            if (moveVector.sqrMagnitude > 1f) moveVector.Normalize();
            
            Vector3 position = camTransform.position;
            // Runs every frame even with no input, so a collider that moves into a still camera
            // pushes it out.
            position = Depenetrate(position);
            
            // Skips the sweep when the input length is under 0.01 (squared length 0.0001).
            if (moveVector.sqrMagnitude > 0.0001f)
            {
                // At 12 units per second and a 1/60 s frame, full input moves the camera 0.2
                // units.
                Vector3 displacement = moveVector * (_moveSpeed * dt);
                
                position = CollideAndSlide(position, displacement);
            }

            camTransform.position = position;
        }
        /// <summary>
        /// Pushes the position out of each overlapping collider by its penetration depth plus the
        /// skin width. It handles one collider at a time and returns the adjusted point without
        /// touching the transform.
        /// </summary>
        private Vector3 Depenetrate(Vector3 position)
        {
            // The non-alloc query fills the 8-slot buffer, so at most 8 overlaps are handled in a
            // frame.
            int count = Physics.OverlapSphereNonAlloc(position, _cameraRadius, _overlapBuffer, _obstacleMask, QueryTriggerInteraction.Ignore);
            
            for (int i = 0; i < count; i++)
            {
                var col = _overlapBuffer[i];
                if (col == _dummySphere) continue;

                // The sphere is tested at the current candidate position with no rotation. Pushes
                // from earlier colliders in this loop therefore carry into the tests against later
                // ones.
                if (Physics.ComputePenetration(
                        _dummySphere, position, Quaternion.identity,
                        col, col.transform.position, col.transform.rotation,
                        out var dir, out var dist))
                {
                    // dir points away from the other collider, so moving by dist plus the skin
                    // width leaves a 0.015 gap.
                    position += dir * (dist + SKIN_WIDTH);
                }
            }

            return position;
        }

        /// <summary>
        /// Sweeps the sphere along the displacement. On each hit it stops just short of the surface
        /// and redirects the unused part: first along the hit plane, then along the line shared by
        /// the first two hit planes. A third hit ends the move for this frame.
        /// </summary>
        private Vector3 CollideAndSlide(Vector3 position, Vector3 displacement)
        {
            Vector3 remaining = displacement;
            Vector3 firstHitNormal = Vector3.zero;

            for (int bounce = 0; bounce < MAX_SLIDE_BOUNCES; bounce++)
            {
                float remLen = remaining.magnitude;
                if (remLen < 0.0001f)
                {
                    break;
                }

                Vector3 dir = remaining / remLen;

                // The cast reaches one skin width past the move, so a surface just beyond the end
                // point is still caught and the sphere stops short of it.
                if (Physics.SphereCast(position, _cameraRadius, dir, out var hit, remLen + SKIN_WIDTH, _obstacleMask, QueryTriggerInteraction.Ignore))
                {
                    // Backs off by the skin width, clamped at zero so a surface that is already
                    // close does not produce a backward step.
                    float advance = Mathf.Max(0f, hit.distance - SKIN_WIDTH);
                    position += dir * advance;

                    // Example: a remaining length of 0.2 and a hit at 0.115 give an advance of
                    // 0.1, a usedFraction of 0.5, and a leftover of half the original vector.
                    float usedFraction = advance / remLen;
                    Vector3 leftover = remaining * (1f - usedFraction);

                    if (bounce == 0)
                    {
                        // First contact: slide along the surface by removing the part of the
                        // leftover that points into it.
                        remaining = Vector3.ProjectOnPlane(leftover, hit.normal);
                        firstHitNormal = hit.normal;
                    }
                    else if (bounce == 1)
                    {
                        // Second contact: the leftover is limited to the line shared by both
                        // planes. If the two normals are parallel, the cross product normalizes to
                        // zero and the motion stops.
                        Vector3 crease = Vector3.Cross(firstHitNormal, hit.normal).normalized;
                        remaining = crease * Vector3.Dot(leftover, crease);
                    }
                    else
                    {
                        // Third contact: stop where the sphere currently is.
                        break;
                    }
                }
                else
                {
                    // Clear path: take the whole remaining step and finish.
                    position += remaining;
                    break;
                }
            }

            return position;
        }
        
        /// <summary>
        /// Reuses an existing SphereCollider on the camera or adds one, then sizes it to the camera
        /// radius and makes it a trigger. The class's own queries ignore triggers, so the sphere
        /// blocks nothing in them.
        /// </summary>
        private void EnsureDummySphere(Transform camTransform)
        {
            // Only the first call does the setup; later entries keep the same collider.
            if (_dummySphere != null) return;
            
            _dummySphere = camTransform.GetComponent<SphereCollider>();
            if (_dummySphere == null)
            {
                _dummySphere = camTransform.gameObject.AddComponent<SphereCollider>();
            }

            _dummySphere.radius = _cameraRadius;
            _dummySphere.isTrigger = true;
        }
    }
}
