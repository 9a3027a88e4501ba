/*
 * Plain data holding a player's name and score, extended by PlayerInfo.
 */
using UnityEngine;

namespace Gameplay
{
    public class PlayerServerInfo
    {
        public string playerName;
        public int playerScore;
    }
}
