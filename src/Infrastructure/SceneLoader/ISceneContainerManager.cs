using ObservableCollections;
using Reflex.Core;

namespace Code.Infrastructure.SceneLoader
{
    /// <summary>
    /// The containers of the loaded scenes by scene id.
    /// </summary>
    public interface ISceneContainerManager
    {
        ObservableDictionary<SceneId, Container> ScenesContainers { get; }
    }
}
