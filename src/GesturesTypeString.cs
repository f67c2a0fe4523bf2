/// <summary>
/// String names for the five gesture directions a guide can show.
/// </summary>
public class GesturesTypeString
{
    public const string Left = "left";
    public const string Right = "right";
    public const string Top = "top";
    public const string Down = "down";
    public const string LeftOblique = "leftOblique";
}
