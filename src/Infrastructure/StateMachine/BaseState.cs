using Cysharp.Threading.Tasks;

namespace Code.Infrastructure.StateMachine
{
    /// <summary>
    /// A state of a state machine, entered and exited on switches and updated while current.
    /// </summary>
    public abstract class BaseState<TState, TContext>
    {
        protected BaseState(TContext context)
        {
            Context = context;
        }

        protected TContext Context { get; }
        public abstract TState MyState { get; }
        public abstract UniTask EnterState();
        public abstract UniTask ExitState();

        public virtual void Update()
        {
        }

        public virtual void LateUpdate()
        {
        }
    }
}
