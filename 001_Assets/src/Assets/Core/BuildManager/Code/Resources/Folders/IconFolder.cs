/// <summary>
/// Describes the app icon sizes needed for each build platform. IconOption pairs an IconType with
/// pixel dimensions, a name suffix and a target platform. IconFolder, a FolderReferencer, carries a
/// fixed table of these options. Windows and OSX Intel each get the same seven Standalone sizes,
/// from 1024 down to 16. iPhone gets four entries and Android gets five. Android_iOS_144 and
/// Android_iOS_72 appear under both mobile platforms, and the Standalone types appear under both
/// desktop ones. A type alone therefore does not identify an entry; type and platform together do.
/// </summary>
public class IconOption
{
    public int width = 0;
    public int height = 0;
    public IconType type;
    public string nameSuffix;
    public BuildPlatform platform;

    public IconOption(IconType type, int width, int height, string nameSuffix, BuildPlatform platform) {
        this.width = width;
        this.height = height;
        this.type = type;
        this.nameSuffix = nameSuffix;
        this.platform = platform;
    }
}

public class IconFolder : FolderReferencer
{
    /// <summary>
    /// Every entry is square, and its nameSuffix is its width written in decimal. For example, the
    /// 144 by 144 icon has suffix "144". Keep this pattern when adding sizes.
    /// </summary>
    public IconOption[] iconOptions = new IconOption[]{
        new IconOption( IconType.Standalone1024, 1024, 1024, "1024", BuildPlatform.StandaloneWindows ),
        new IconOption( IconType.Standalone512, 512, 512, "512", BuildPlatform.StandaloneWindows ),
        new IconOption( IconType.Standalone256, 256, 256, "256", BuildPlatform.StandaloneWindows ),
        new IconOption( IconType.Standalone128, 128, 128, "128", BuildPlatform.StandaloneWindows ),
        new IconOption( IconType.Standalone48, 48, 48, "48", BuildPlatform.StandaloneWindows ),
        new IconOption( IconType.Standalone32, 32, 32, "32", BuildPlatform.StandaloneWindows ),
        new IconOption( IconType.Standalone16, 16, 16, "16", BuildPlatform.StandaloneWindows ),

        new IconOption( IconType.Standalone1024, 1024, 1024, "1024", BuildPlatform.StandaloneOSXIntel ),
        new IconOption( IconType.Standalone512, 512, 512, "512", BuildPlatform.StandaloneOSXIntel ),
        new IconOption( IconType.Standalone256, 256, 256, "256", BuildPlatform.StandaloneOSXIntel ),
        new IconOption( IconType.Standalone128, 128, 128, "128", BuildPlatform.StandaloneOSXIntel ),
        new IconOption( IconType.Standalone48, 48, 48, "48", BuildPlatform.StandaloneOSXIntel ),
        new IconOption( IconType.Standalone32, 32, 32, "32", BuildPlatform.StandaloneOSXIntel ),
        new IconOption( IconType.Standalone16, 16, 16, "16", BuildPlatform.StandaloneOSXIntel ),

        new IconOption( IconType.Android_iOS_144, 144, 144, "144", BuildPlatform.iPhone ),
        new IconOption( IconType.iOS114, 114, 114, "114", BuildPlatform.iPhone ),
        new IconOption( IconType.Android_iOS_72, 72, 72, "72", BuildPlatform.iPhone ),
        new IconOption( IconType.iOS57, 57, 57, "57", BuildPlatform.iPhone ),

        new IconOption( IconType.Android_iOS_144, 144, 144, "144", BuildPlatform.Android ),
        new IconOption( IconType.Android96, 96, 96, "96", BuildPlatform.Android ),
        new IconOption( IconType.Android_iOS_72, 72, 72, "72", BuildPlatform.Android ),
        new IconOption( IconType.Android48, 48, 48, "48", BuildPlatform.Android ),
        new IconOption( IconType.Android36, 36, 36, "36", BuildPlatform.Android )
        };

}
