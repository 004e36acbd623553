// Stand-in for NGUI's UILabel: the text it shows (the host's "show" prints it).
public class UILabel : UIWidget
{
	public string text = "";
}
