// Stand-in for NGUI: a label widget holding its text.
public class UILabel : UIWidget
{
    public string text { get; set; } = "";
}
