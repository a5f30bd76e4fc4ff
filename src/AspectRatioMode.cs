/// <summary>
/// Enum of five aspect ratio choices, the last being Custom.
/// </summary>
public enum AspectRatioMode
{
    _4_3,
    _5_4,
    _16_10,
    _16_9,
    Custom
}
