// GameSoundManager: the ads' view of sound, over SoundManager. AdBUD: that network's SDK is not in this build.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

/// <summary>An ad network with no placements: every show answers false.</summary>
public class AdBUD : AdNetwork
{
}

public static class GameSoundManager
{
    /// <summary>An ad took the screen: music and sound effects pause until stopAds.</summary>
    public static void playAds()
    {
        SoundManager.pauseMusic();
        SoundManager.pauseSFX();
    }

    public static void stopAds()
    {
        SoundManager.resumeMusic();
        SoundManager.resumeSFX();
    }

    public static void playSFX(string audioId)
    {
        SoundManager.playSFX(audioId);
    }
}
