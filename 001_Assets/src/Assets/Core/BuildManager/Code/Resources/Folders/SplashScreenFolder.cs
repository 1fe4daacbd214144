/// <summary>
/// Describes the splash screen images needed for each build platform. SplashScreenOption pairs a
/// SplashScreenType with pixel dimensions, a property name, a file name suffix and a target
/// platform. SplashScreenFolder, a FolderReferencer, carries a fixed table of five iPhone entries
/// and one Android entry.
/// </summary>
public class SplashScreenOption
{
    public int width = 0;
    public int height = 0;
    public SplashScreenType type;
    public string propertyName;
    public string nameSuffix;
    public BuildPlatform platform;

    public SplashScreenOption( SplashScreenType type, int width, int height, string propertyName, string nameSuffix, BuildPlatform platform )
    {
        this.width = width;
        this.height = height;
        this.type = type;
        this.propertyName = propertyName;
        this.nameSuffix = nameSuffix;
        this.platform = platform;
    }
}

public class SplashScreenFolder : FolderReferencer
{
    /// <summary>
    /// Every size is landscape, with width above height, from iPadRetina at 2048 by 1536 down to
    /// iPhone at 480 by 320.
    /// </summary>
    public SplashScreenOption[] screenOptions = new SplashScreenOption[]{
        new SplashScreenOption( SplashScreenType.iPadRetina, 2048, 1536, "iPadHighResLandscapeSplashScreen", "iPadHR", BuildPlatform.iPhone ),
        new SplashScreenOption( SplashScreenType.iPad, 1024, 768, "iPadLandscapeSplashScreen", "iPad", BuildPlatform.iPhone ),
        new SplashScreenOption( SplashScreenType.iPhone5Retina, 1136, 640, "iPhoneTallHighResSplashScreen", "iP5Retina", BuildPlatform.iPhone ),
        new SplashScreenOption( SplashScreenType.iPhoneRetina, 960, 640, "iPhoneHighResSplashScreen", "iPRetina", BuildPlatform.iPhone ),
        new SplashScreenOption( SplashScreenType.iPhone, 480, 320, "iPhoneSplashScreen", "iP", BuildPlatform.iPhone ),

        new SplashScreenOption( SplashScreenType.Android, 2048, 1152, "iPhoneSplashScreen", "Android", BuildPlatform.Android )
        };

}
