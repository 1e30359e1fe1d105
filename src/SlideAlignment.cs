/// <summary>
/// Enumerations for a slide viewer's layout: horizontal and vertical alignment for the next button,
/// the previous button and the slides, plus the scroll direction.
/// </summary>
public enum nextbuttonhorizontalalign
{
    Left,
    Center,
    Right
}

public enum nextbuttonverticalalign
{
    Top,
    Middle,
    Bottom
}

public enum previousbuttonhorizontalalign
{
    Left,
    Center,
    Right
}

public enum previousbuttonverticalalign
{
    Top,
    Middle,
    Bottom
}

public enum scrolltype
{
    Horizontal,
    Vertical
}

public enum slideshorizontalalign
{
    Left,
    Center,
    Right
}

public enum slidesverticalalign
{
    Top,
    Middle,
    Bottom
}
