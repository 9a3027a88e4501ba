/*
 * Extends the server-side player record with trophy and two currency counts.
 */
using UnityEngine;

namespace Gameplay.Archery
{
    public class PlayerInfo : PlayerServerInfo
    {
        public int trophies;
        public int softCurrencyAmount;
        public int hardCurrencyAmount;
    }
}
