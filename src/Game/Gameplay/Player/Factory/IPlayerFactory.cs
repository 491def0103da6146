/*
 * Creates the player object asynchronously, and later injects it with a scene's Reflex container
 * once that container has been built.
 */
using Code.Game.Cleaning.Player;
using Cysharp.Threading.Tasks;
using KinematicCharacterController;
using Reflex.Core;
using UnityEngine;

namespace Code.Game.Gameplay.Player.Factory
{
    public interface IPlayerFactory
    {
        UniTask<GameObject> CreatePlayer();
        void InjectPlayer(Container container);
    }
}
