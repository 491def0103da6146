/*
 * App state for battle mode. On entry it enables the debug and battle input maps and binds the
 * toggle key back to Testing. When CurrentState reads Testing at entry, it also disables the
 * player's animator, switches the camera to battle mode, and disables the controls provider. On
 * exit it re-enables the controls provider when the next state is Testing, then turns both maps
 * off and unbinds the toggle.
 */
using Code.Infrastructure.App;
using Code.Infrastructure.Camera;
using Code.Infrastructure.Generators;
using Code.Infrastructure.Input;
using Code.Infrastructure.SceneLoader;
using Code.Infrastructure.StateMachine;
using Cysharp.Threading.Tasks;
using Reflex.Core;
using UnityEngine.InputSystem;

namespace Code.Game.OfficeGame.GameStates
{
    [State(typeof(AppStates), typeof(AppStateMachineContext), ManualInherit = false)]
    public class BattleState : BaseState<AppStates, AppStateMachineContext>
    {
        public BattleState(AppStateMachineContext context) : base(context)
        {
        }

        public override AppStates MyState => AppStates.BattleState;

        public override async UniTask EnterState()
        {
            Context.InputService.EnableMap(ActionMappings.Debug);
            Context.InputService.BindActionPerformed((int)ActionMappings.Debug, (int)DebugActions.ToggleBattleMode, ToggleBattleMode);
            Context.InputService.EnableMap(ActionMappings.BattleMode);
            
            // The Testing scene container must already be registered here;
            // TestingLevelSceneInstaller adds it once that scene's container has been built.
            Container theContainer = Context.SceneContainerManager.ScenesContainers[SceneId.Testing];

            if (Context.StateMachine.CurrentState == AppStates.Testing)
            {
                
                SetupPlayerBattleMode(theContainer);

                // The controls provider is turned off only after the camera switch has been
                // awaited; ExitState turns it back on when heading to Testing.
                await Context.Camera.SwitchState(CameraMode.BattleMode);
               
                theContainer.Resolve<Game.Cleaning.Player.PlayerControlsProvider>().enabled = false;
            }
        }

        private void SetupPlayerBattleMode(Container container)
        {
            container.Resolve<Code.OfficeGame.Player.PlayerAnimator>().enabled = false;
        }

        /// <summary>
        /// The toggle returns to Testing. The switch is fire-and-forget because this input callback
        /// returns void.
        /// </summary>
        private void ToggleBattleMode(InputAction.CallbackContext obj)
        {
            Context.StateMachine.SwitchState(AppStates.Testing).Forget();
        }

        public override async UniTask ExitState()
        {
            // Only a return to Testing restores the controls provider. The animator is re-enabled
            // by TestingState when it is entered from this state.
            if (Context.StateMachine.NextState == AppStates.Testing)
            {
                Container theContainer = Context.SceneContainerManager.ScenesContainers[SceneId.Testing];
            
                theContainer.Resolve<Game.Cleaning.Player.PlayerControlsProvider>().enabled = true;
            }

            Context.InputService.DisableMap(ActionMappings.Debug);
            Context.InputService.UnbindActionPerformed((int)ActionMappings.Debug, (int)DebugActions.ToggleBattleMode, ToggleBattleMode);

            Context.InputService.DisableMap(ActionMappings.BattleMode);
        }
    }
}
