// Stand-in for the Reflex injection library: containers of registered values, and [Inject] fields and methods.
using System.Reflection;
using Reflex.Attributes;
using Reflex.Core;
using UnityEngine;

namespace Reflex.Attributes
{
    /// <summary>
    /// Properties cannot take [Inject] here, unlike Reflex.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Method)]
    public class InjectAttribute : Attribute { }
}

namespace Reflex.Core
{
    public interface IInstaller
    {
        void InstallBindings(ContainerBuilder containerBuilder);
    }

    public class Container
    {
        internal readonly Dictionary<Type, object> Values = new();
        internal Container Parent;

        public T Resolve<T>() => (T)Resolve(typeof(T));

        public object Resolve(Type type) => Values.TryGetValue(type, out object value) ? value
            : Parent?.Resolve(type) ?? throw new InvalidOperationException(type.Name + " is not registered");
    }

    public class ContainerBuilder
    {
        private readonly Container _container = new();
        public event Action<Container> OnContainerBuilt;

        public ContainerBuilder RegisterValue(object value, params Type[] contracts)
        {
            foreach (Type contract in contracts.Length > 0 ? contracts : new[] { value.GetType() }) _container.Values[contract] = value;
            return this;
        }

        public ContainerBuilder SetParent(Container parent)
        {
            _container.Parent = parent;
            return this;
        }

        public Container Build()
        {
            OnContainerBuilt?.Invoke(_container);
            return _container;
        }
    }
}

namespace Reflex.Injectors
{
    public static class GameObjectInjector
    {
        public static void InjectRecursive(GameObject gameObject, Container container)
        {
            // Only this object's own components are injected, unlike Reflex, whose InjectRecursive
            // also covers the object's children.
            foreach (Component component in gameObject.GetComponents<Component>())
            foreach (MemberInfo member in component.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!member.IsDefined(typeof(InjectAttribute))) continue;
                if (member is FieldInfo field) field.SetValue(component, container.Resolve(field.FieldType));
                if (member is MethodInfo method) method.Invoke(component, method.GetParameters().Select(p => container.Resolve(p.ParameterType)).ToArray());
            }
        }
    }
}
