/*
 * CreatePlayer builds the player object with its motor, movement, controls, animation and location
 * components and keeps it across scene loads. InjectPlayer uses the object that CreatePlayer
 * stored, so it must come afterwards. It injects the player's components from the given scene
 * container and makes the player the camera's target. The settings must already be loaded, because
 * CreatePlayer reads moveSpeed from them.
 */
using Code.Game.Cleaning.Player;
using Code.Game.OfficeGame.Location;
using Code.Infrastructure.Camera;
using Code.Infrastructure.Utils;
using Code.OfficeGame.Player;
using Cysharp.Threading.Tasks;
using KinematicCharacterController;
using Reflex.Core;
using Reflex.Injectors;
using UnityEngine;

namespace Code.Game.Gameplay.Player.Factory
{
    /// <summary>
    /// Builds the player, kept across scene loads, and injects it from a scene container as the camera's target.
    /// </summary>
    public class PlayerFactory : IPlayerFactory
    {
        private readonly SingleConfig<PlayerFactorySettings> _settings;
        /// <summary>
        /// Set by CreatePlayer; a later call replaces it, and InjectPlayer then works on the newest
        /// player.
        /// </summary>
        private GameObject _player;

        public PlayerFactory(SingleConfig<PlayerFactorySettings> settings)
        {
            _settings = settings;
        }

        public UniTask<GameObject> CreatePlayer()
        {
            _player = new GameObject("Player");
            _player.AddComponent<KinematicCharacterMotor>();
            // The speed is copied once, so later changes to the settings do not reach an existing
            // player.
            _player.AddComponent<PlayerMovementController>().MoveSpeed = _settings.Config.moveSpeed;
            _player.AddComponent<PlayerControlsProvider>();
            _player.AddComponent<Animator>();
            _player.AddComponent<PlayerAnimator>();
            _player.AddComponent<PlayerLocationChecker>();
            Object.DontDestroyOnLoad(_player);
            // The object is built synchronously and handed back as a completed task.
            return UniTask.FromResult(_player);
        }

        public void InjectPlayer(Container container)
        {
            GameObjectInjector.InjectRecursive(_player, container);
            // The open-movement camera follows the player from this point, placing itself at eye
            // height above this transform.
            container.Resolve<CameraStateMachine>().Context.cameraLoadedData.Target = _player.transform;
        }
    }
}
