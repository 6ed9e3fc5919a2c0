/// <summary>
/// Volumes from 0 to 1 that every audio source scales by. Muting keeps the volume to restore.
/// </summary>
public static class SoundControl
{
    public static float musicVolume = 0.8f;
    public static float effectsVolume = 0.8f;
    public static bool effectsMuted;
    public static bool musicMuted;
    public static float unmuteEffectsVolume;
    public static float unmuteMusicVolume;

    public static void muteEffects()
    {
        unmuteEffectsVolume = effectsVolume;
        effectsVolume = 0;
        effectsMuted = true;
    }

    public static void muteMusic()
    {
        unmuteMusicVolume = musicVolume;
        musicVolume = 0;
        musicMuted = true;
    }
}
