/*
 * Adds the soft-currency sound after any sound the base CurrencyParticles burst plays.
 */
using UnityEngine;

public class CoinParticles : CurrencyParticles
{
    protected override void PlaySound()
    {
        base.PlaySound();
        GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.softCurrencyParticles, false);
    }
}
