namespace IxroLia
{
    /// <summary>
    /// How SoundManager.Play/PlayAudioAccos throttle a sound type: Frame plays it at most once per
    /// frame, Time not again until its last clip has finished; every other mode plays unthrottled.
    /// </summary>
    public enum PlayMode
    {
        Frame,
        Time,
        AUTO, Effect, ExclusiveNext, ExpendSound, LATEST, LOCALANDREMOTE, LruSingle, Normal, ONCE, Once,
        OnceByFrame, OnceIfDifferent, OneShot, Oneshot, OnlyEffectMuteSpeed, Overlay, PLAY_ONCE,
        PlayMode_Not_Empty, PlayMode_PlayEffect, PlayOneShot, Random, Simultaneous, Single, SingleTime,
        Sound, SoundEffect, Transient, UI, UNIQUE, Unique, ePlayAndCutOther, ePlayModeOnlyOneSource
    }
}
