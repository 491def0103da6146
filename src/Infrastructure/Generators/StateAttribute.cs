using System;

namespace Code.Infrastructure.Generators
{
    /// <summary>
    /// Marks a state class; the state machine of its state enum and context finds it by reflection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class StateAttribute : Attribute
    {
        public StateAttribute(Type stateEnum, Type context)
        {
            StateEnum = stateEnum;
            Context = context;
        }

        public Type StateEnum { get; }
        public Type Context { get; }
        public bool ManualInherit { get; set; }
    }
}
