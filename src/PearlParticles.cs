/// <summary>
/// Currency particles that play the hard-currency particle sound after whatever the base class
/// plays.
/// </summary>
public class PearlParticles : CurrencyParticles
{
    protected override void PlaySound()
    {
        base.PlaySound();
        GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.hardCurrencyParticles, false);
    }
}
