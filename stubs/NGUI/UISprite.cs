// Stand-in for NGUI: a sprite widget holding the name of the sprite it shows.
public class UISprite : UIWidget
{
    public string spriteName { get; set; } = "";
}
