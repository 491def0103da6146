// Stand-in for UniTask (Cysharp.Threading.Tasks): task-like types that hand on to System.Threading.Tasks.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    /// <summary>
    /// This is a class, whereas the library's UniTask is a struct, so a default UniTask here is
    /// null rather than a completed task.
    /// </summary>
    [AsyncMethodBuilder(typeof(UniTaskBuilder))]
    public class UniTask
    {
        internal readonly Task Inner;
        public UniTask(Task inner) => Inner = inner;
        /// <summary>
        /// This awaiter can be awaited any number of times, unlike the library's UniTask, which
        /// allows only one await.
        /// </summary>
        public TaskAwaiter GetAwaiter() => Inner.GetAwaiter();
        public static UniTask CompletedTask => new(Task.CompletedTask);
        public static UniTask<T> FromResult<T>(T value) => new(value);
        public static UniTask WhenAll(params UniTask[] tasks) => new(Task.WhenAll(tasks.Select(t => t.Inner)));

        public static UniTask Yield()
        {
            TaskCompletionSource next = new();
            Engine.NextFrame(next.SetResult);
            return new(next.Task);
        }

        public async void Forget()
        {
            try { await Inner; }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    [AsyncMethodBuilder(typeof(UniTaskVoidBuilder))]
    public class UniTaskVoid : UniTask
    {
        public UniTaskVoid(Task inner) : base(inner) { }
    }

    public class UniTask<T>
    {
        private readonly T _value;
        public UniTask(T value) => _value = value;
        public TaskAwaiter<T> GetAwaiter() => Task.FromResult(_value).GetAwaiter();
    }

    public class UniTaskBuilder
    {
        private AsyncTaskMethodBuilder _builder = AsyncTaskMethodBuilder.Create();
        public static UniTaskBuilder Create() => new();
        public UniTask Task => new(_builder.Task);
        public void Start<TMachine>(ref TMachine machine) where TMachine : IAsyncStateMachine => _builder.Start(ref machine);
        public void SetStateMachine(IAsyncStateMachine machine) => _builder.SetStateMachine(machine);
        public void SetResult() => _builder.SetResult();
        public void SetException(Exception exception) => _builder.SetException(exception);
        public void AwaitOnCompleted<TAwaiter, TMachine>(ref TAwaiter awaiter, ref TMachine machine)
            where TAwaiter : INotifyCompletion where TMachine : IAsyncStateMachine => _builder.AwaitOnCompleted(ref awaiter, ref machine);
        public void AwaitUnsafeOnCompleted<TAwaiter, TMachine>(ref TAwaiter awaiter, ref TMachine machine)
            where TAwaiter : ICriticalNotifyCompletion where TMachine : IAsyncStateMachine => _builder.AwaitUnsafeOnCompleted(ref awaiter, ref machine);
    }

    public class UniTaskVoidBuilder
    {
        private AsyncTaskMethodBuilder _builder = AsyncTaskMethodBuilder.Create();
        public static UniTaskVoidBuilder Create() => new();
        public UniTaskVoid Task => new(_builder.Task);
        public void Start<TMachine>(ref TMachine machine) where TMachine : IAsyncStateMachine => _builder.Start(ref machine);
        public void SetStateMachine(IAsyncStateMachine machine) => _builder.SetStateMachine(machine);
        public void SetResult() => _builder.SetResult();
        public void SetException(Exception exception) => _builder.SetException(exception);
        public void AwaitOnCompleted<TAwaiter, TMachine>(ref TAwaiter awaiter, ref TMachine machine)
            where TAwaiter : INotifyCompletion where TMachine : IAsyncStateMachine => _builder.AwaitOnCompleted(ref awaiter, ref machine);
        public void AwaitUnsafeOnCompleted<TAwaiter, TMachine>(ref TAwaiter awaiter, ref TMachine machine)
            where TAwaiter : ICriticalNotifyCompletion where TMachine : IAsyncStateMachine => _builder.AwaitUnsafeOnCompleted(ref awaiter, ref machine);
    }

    public static class UniTaskExtensions
    {
        public static UniTask AsUniTask(this Task task) => new(task);
        /// <summary>
        /// Completes at once without checking the operation, where the library waits for the
        /// operation to finish.
        /// </summary>
        public static TaskAwaiter GetAwaiter(this AsyncOperation operation) => Task.CompletedTask.GetAwaiter();
    }
}
