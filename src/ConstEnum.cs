/// <summary>
/// Shared enums for panels, layers and scenes; NpcController opens the ConfigMenu panel with the
/// CenterScaleBigNomal style at the Center anchor.
/// </summary>
public enum ArchorPos
{
    /// <summary>
    /// Values run column by column, as column times 3 plus row, with top 0, center 1 and bottom 2.
    /// </summary>
    TopLeft = 0,
    CenterLeft = 1,
    BottomLeft = 2,
    TopCenter = 3,
    Center = 4,
    BottomCenter = 5,
    TopRight = 6,
    CenterRight = 7,
    BottomRight = 8,
}

public enum LayerType
{
    Scene = 50,
    Pannel = 200,
    Tips = 400,
    Notice = 1000,
}

public enum PanelMaskSytle
{
    None = 0,
    BlackAlpha = 1,
    Alpha = 2,
}

public enum PanelShowStyle
{
    None = 0,
    Nomal = 1,
    CenterScaleBigNomal = 2,
    UpToSlide = 3,
    DownToSlide = 4,
    LeftToSlide = 5,
    RightToSlide = 6,
}

public enum PanelType
{
    None = 0,
    UserInfo = 1,
    ControlMenu = 2,
    ConfigMenu = 3,
}

public enum SceneType
{
    LoginMenu = 0,
    TransMenu = 1,
    MainMenu = 2,
    MailMenu = 3,
}
