/*
 * Serialized testing-level settings: the transform where the player spawns.
 */
using System;
using UnityEngine;

namespace Code.Game.TestingLevel
{
    [Serializable]
    public struct TestingLevelData
    {
        public Transform playerSpawnPoint;
    }
}
