/*
 * App state for the testing level. A first entry loads the player settings, creates the player,
 * freezes its movement, and loads the testing scene plus two segment scenes. While loading, it
 * waits for the testing container to be published; it then moves the player to the spawn point and
 * unfreezes it. Entering from BattleState only re-enables the animator after the camera and input
 * are switched back. Exit always turns off its input, but unloads the three scenes only when the
 * next state is not BattleState, so a battle round trip keeps the level loaded.
 */
using Code.Game.Cleaning.Player;
using Code.Game.Gameplay.Player;
using Code.Game.Gameplay.Player.Factory;
using Code.OfficeGame.Player;
using Code.Game.TestingLevel;
using Code.Infrastructure.App;
using Code.Infrastructure.Camera;
using Code.Infrastructure.Generators;
using Code.Infrastructure.Input;
using Code.Infrastructure.SceneLoader;
using Code.Infrastructure.StateMachine;
using Code.Infrastructure.Utils;
using Cysharp.Threading.Tasks;
using KinematicCharacterController;
using ObservableCollections;
using R3;
using Reflex.Core;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Cursor = UnityEngine.Cursor;

namespace Code.Game.TestingLevel
{
    [State(typeof(AppStates), typeof(AppStateMachineContext), ManualInherit = false)]
    public class TestingState : BaseState<AppStates, AppStateMachineContext>
    {
        public TestingState(AppStateMachineContext context) : base(context)
        {
        }

        public override AppStates MyState => AppStates.Testing;

        public override async UniTask EnterState()
        {
            // Locks the cursor to the center of the window for mouse look.
            Cursor.lockState = CursorLockMode.Locked;
            
            Context.InputService.EnableMap(ActionMappings.Debug);
            Context.InputService.BindActionPerformed((int)ActionMappings.Debug, (int)DebugActions.ToggleBattleMode, ToggleBattleMode);
            Context.InputService.EnableMap(ActionMappings.OpenMovement);

            await Context.Camera.SwitchState(CameraMode.OpenMovement);
            
            // Returning from battle mode: the level and player already exist, so only the animator
            // that BattleState disabled is turned back on.
            if (Context.StateMachine.CurrentState == AppStates.BattleState)
            {
                Container theContainer = Context.SceneContainerManager.ScenesContainers[SceneId.Testing];
                ReturnPlayerControls(theContainer);
                return;
            }

            Context.AudioService.SetAudioListener(Context.Camera.Camera.GetComponent<AudioListener>());
            // The wait is set up before any scene load starts, so the installer's Add cannot be
            // missed; only the first Testing key counts.
            var waitForContainer = Context.SceneContainerManager.ScenesContainers
                .ObserveDictionaryAdd()
                .Where(x => x.Key == SceneId.Testing)
                .Take(1)
                .WaitAsync();
            // The settings are loaded before the factory is constructed, because the factory takes
            // the config.
            SingleConfig<PlayerFactorySettings> factoryConfig = new();
            
            await factoryConfig.LoadConfig();
            
            PlayerFactory factory = new(factoryConfig);
            var player = await factory.CreatePlayer();

            KinematicCharacterMotor playerKinematicCharacterMotor = player.GetComponent<KinematicCharacterMotor>();

            PlayerMovementController playerMovementController = player.GetComponent<PlayerMovementController>();

            PlayerControlsProvider playerControlsProvider = player.GetComponent<PlayerControlsProvider>();
            
            PlayerAnimator playerAnimator = player.GetComponent<PlayerAnimator>();

            // Movement stays frozen while the scenes load and until the player has been placed on
            // the spawn point.
            playerMovementController.Freeze = true;
                        
            // The testing scene loads in Single mode, and its builder callback registers the
            // config, factory and player components for scene objects to resolve. The two segment
            // scenes load additively alongside it. The last task completes once the installer
            // publishes the container.
            await UniTask.WhenAll(
                Context.SceneLoader.LoadSceneAsync(
                    SceneId.Testing,
                    LoadSceneMode.Single,
                    true,
                    (scene, builder) =>
                    {
                        builder.RegisterValue(factoryConfig);
                        // Registered as IPlayerFactory, which TestingLevelSceneInstaller resolves
                        // to inject the player.
                        builder.RegisterValue(factory, typeof(IPlayerFactory));
                        builder.RegisterValue(playerKinematicCharacterMotor);
                        builder.RegisterValue(playerMovementController);
                        builder.RegisterValue(playerControlsProvider);
                        builder.RegisterValue(playerAnimator);
                    }),
                Context.SceneLoader.LoadSceneAsync(SceneId.FirstTestingSegment, LoadSceneMode.Additive),
                Context.SceneLoader.LoadSceneAsync(SceneId.SecondTestingSegment, LoadSceneMode.Additive),
                waitForContainer.AsUniTask());
            
            
            // The container is present by now, because the wait above completed only after it was
            // added.
            Container container = Context.SceneContainerManager.ScenesContainers[SceneId.Testing];

            // The spawn pose comes from TestingLevelData, which the installer registered from its
            // serialized field.
            container.Resolve<KinematicCharacterMotor>().SetPositionAndRotation(container.Resolve<TestingLevelData>().playerSpawnPoint.position, container.Resolve<TestingLevelData>().playerSpawnPoint.rotation);
            
            playerMovementController.Freeze = false;

        }

        /// <summary>
        /// Re-enables only the animator; the controls provider is switched back on by BattleState
        /// when it exits toward Testing.
        /// </summary>
        private static void ReturnPlayerControls(Container theContainer)
        {
            theContainer.Resolve<PlayerAnimator>().enabled = true;
        }

        /// <summary>
        /// Fire-and-forget switch, because this input callback returns void.
        /// </summary>
        private void ToggleBattleMode(InputAction.CallbackContext obj)
        {
            Context.StateMachine.SwitchState(AppStates.BattleState).Forget();
        }

        public override async UniTask ExitState()
        {
            Context.InputService.DisableMap(ActionMappings.Debug);
            Context.InputService.UnbindActionPerformed((int)ActionMappings.Debug, (int)DebugActions.ToggleBattleMode, ToggleBattleMode);
            Context.InputService.DisableMap(ActionMappings.OpenMovement);

            // Going to battle keeps the testing scenes loaded, so the player and container remain
            // for BattleState and for the return trip.
            if (Context.StateMachine.NextState == AppStates.BattleState)
                return;
            
            // Unloads one scene at a time, starting with the testing scene and then the two
            // segments.
            await Context.SceneLoader.UnloadSceneAsync(SceneId.Testing);
            
            await Context.SceneLoader.UnloadSceneAsync(SceneId.FirstTestingSegment);

            await Context.SceneLoader.UnloadSceneAsync(SceneId.SecondTestingSegment);
        }
    }
}
