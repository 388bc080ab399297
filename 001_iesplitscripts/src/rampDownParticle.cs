[System.Serializable]
public partial class rampDownParticle : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Saves the starting emission range for later scaling and holds emission off until the delay
    /// expires.
    /// </summary>
    public virtual void  Start ()
    {
        origMinEmission = this.particleEmitter.minEmission;
        origMaxEmission = this.particleEmitter.maxEmission;
        this.particleEmitter.emit = false;
    }
    
    public virtual void  Update ()
    {
        // Counting continues past zero until delayTime reaches minus delayPlusTime, so emission
        // runs unscaled for delayPlusTime seconds.
        if (delayTime + delayPlusTime > 0) {
            delayTime -= UnityEngine.Time.deltaTime;
        }
        if (delayTime <= 0 && !this.particleEmitter.emit) {
            this.particleEmitter.emit = true;
        }
        if (delayTime + delayPlusTime <= 0) {
            // Emission scales by the remaining rampDownTime; for example, 0.5 halves both bounds.
            this.particleEmitter.minEmission = origMinEmission * rampDownTime;
            this.particleEmitter.maxEmission = origMaxEmission * rampDownTime;
            rampDownTime -= UnityEngine.Time.deltaTime;
            // Clamping keeps emission at zero instead of negative.
            if (rampDownTime < 0) {
                rampDownTime = 0;
            }
        }
    }
}
