using Code.Infrastructure.StateMachine;

namespace Code.Infrastructure.App
{
    /// <summary>
    /// Switches the app between its top-level states.
    /// </summary>
    public class AppStateMachine : StateMachine<AppStates, AppStateMachineContext>
    {
        public AppStateMachine(AppStateMachineContext context) : base(context)
        {
        }
    }
}
