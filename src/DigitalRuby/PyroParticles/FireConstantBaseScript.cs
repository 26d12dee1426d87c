namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// A fire effect that loops its audio and stays alive instead of expiring.
    /// </summary>
    public class FireConstantBaseScript : FireBaseScript
    {
        [UnityEngine.HideInInspector]
        public LoopingAudioSource LoopingAudioSource;

        protected override void Awake()
        {
            base.Awake();
            // Built after base.Awake so that AudioSource, StartTime and StopTime are already
            // available.
            LoopingAudioSource = new LoopingAudioSource(this, AudioSource, StartTime, StopTime);
            // anything constant is set to a very high duration by default, so it does not destroy itself
            Duration = 1e+09f;
        }

        protected override void Update()
        {
            base.Update();
            LoopingAudioSource.Update();
        }

        protected override void Start()
        {
            base.Start();
            LoopingAudioSource.Play();
        }

        public override void Stop()
        {
            // Audio is stopped before the base shuts the effect down.
            LoopingAudioSource.Stop();
            base.Stop();
        }
        
    }
}
