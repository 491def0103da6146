using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Code.Infrastructure.Generators;
using Cysharp.Threading.Tasks;

namespace Code.Infrastructure.StateMachine
{
    /// <summary>
    /// Holds one state of each [State] class for its enum and context and switches between them.
    /// </summary>
    public abstract class StateMachine<TState, TContext>
    {
        private readonly Dictionary<TState, BaseState<TState, TContext>> _states;
        private BaseState<TState, TContext> _state;

        protected StateMachine(TContext context)
        {
            Context = context;
            _states = typeof(TContext).Assembly.GetTypes()
                .Where(type => type.GetCustomAttribute<StateAttribute>() is { } state
                               && state.StateEnum == typeof(TState) && state.Context == typeof(TContext))
                .Select(type => (BaseState<TState, TContext>)Activator.CreateInstance(type, context))
                .ToDictionary(state => state.MyState);
        }

        public TContext Context { get; }
        public TState CurrentState { get; private set; }
        public TState NextState { get; private set; }

        /// <summary>
        /// The next state is entered before it becomes current, so its EnterState still sees the state it comes from.
        /// </summary>
        public async UniTask SwitchState(TState state)
        {
            NextState = state;
            if (_state != null)
                await _state.ExitState();
            _state = _states[state];
            await _state.EnterState();
            CurrentState = state;
        }

        public void Update() => _state?.Update();

        public void LateUpdate() => _state?.LateUpdate();
    }
}
