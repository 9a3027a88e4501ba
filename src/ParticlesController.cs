/*
 * Holds three currency particle effects so that callers can stop all of them with one call.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParticlesController : MonoBehaviour {

    public CurrencyParticles coinParticles1;
    public CurrencyParticles coinParticles2;
    public CurrencyParticles pearlParticles;

    public void StopAllParticles() {
        coinParticles1.StopParticles();
        coinParticles2.StopParticles();
        pearlParticles.StopParticles();
    }

}
