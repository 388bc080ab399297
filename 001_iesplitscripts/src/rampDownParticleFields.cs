public partial class rampDownParticle
{
    public float delayTime;
    public float delayPlusTime;
    /// <summary>
    /// Defaults to 1, while the other floats start at 0.
    /// </summary>
    public float rampDownTime = 1;
    private float origMinEmission;
    private float origMaxEmission;
}
