public partial class rampDownParticle
{
    public float delayTime;
    public float delayPlusTime;
    public float rampDownTime;
    private float origMinEmission;
    private float origMaxEmission;
}
