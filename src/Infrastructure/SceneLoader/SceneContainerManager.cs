using ObservableCollections;
using Reflex.Core;

namespace Code.Infrastructure.SceneLoader
{
    /// <summary>
    /// Keeps the scene containers that the scene installers add.
    /// </summary>
    public class SceneContainerManager : ISceneContainerManager
    {
        public ObservableDictionary<SceneId, Container> ScenesContainers { get; } = new();
    }
}
