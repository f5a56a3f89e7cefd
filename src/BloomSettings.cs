namespace Defense
{
    /// <summary>
    /// One set of values for BloomComponent.
    /// </summary>
    public class BloomSettings
    {
        public readonly string Name;
        // brightness (0..1) a pixel needs before it glows
        public readonly float BloomThreshold;
        // width of the gaussian blur
        public readonly float BlurAmount;
        // how strongly the glow and the original scene are mixed back together
        public readonly float BloomIntensity;
        public readonly float BaseIntensity;
        // colour strength of the glow and of the original scene (0 = grey)
        public readonly float BloomSaturation;
        public readonly float BaseSaturation;

        public BloomSettings(string name, float bloomThreshold, float blurAmount,
                             float bloomIntensity, float baseIntensity,
                             float bloomSaturation, float baseSaturation)
        {
            Name = name;
            BloomThreshold = bloomThreshold;
            BlurAmount = blurAmount;
            BloomIntensity = bloomIntensity;
            BaseIntensity = baseIntensity;
            BloomSaturation = bloomSaturation;
            BaseSaturation = baseSaturation;
        }

        // [1] is used by the menu and stats screens, [5] during play
        public static BloomSettings[] PresetSettings =
        {
            //                name        thresh  blur  bloom  base  bloomSat baseSat
            new BloomSettings("Plain",    0.30f,  3f,   1.0f,  1.0f, 1.0f,    1.0f),
            new BloomSettings("Menu",     0.20f,  5f,   1.4f,  1.0f, 1.2f,    1.0f),
            new BloomSettings("Haze",     0.05f,  7f,   0.8f,  0.9f, 0.6f,    0.8f),
            new BloomSettings("Sharp",    0.50f,  1.5f, 1.8f,  1.0f, 1.0f,    1.0f),
            new BloomSettings("Washed",   0.10f,  4f,   1.2f,  0.6f, 0.0f,    0.7f),
            new BloomSettings("Play",     0.40f,  2.5f, 1.1f,  1.0f, 1.1f,    1.0f),
            new BloomSettings("Dream",    0.00f,  8f,   2.5f,  0.2f, 1.8f,    0.5f),
        };
    }
}
