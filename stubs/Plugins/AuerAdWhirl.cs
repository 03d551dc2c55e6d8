// Stand-in for the AuerAdWhirl native ad-banner plugin: no banner, it only keeps whether one is shown.
public class AuerAdWhirl {
	private static bool visible;
	
	public static void setVisible(bool show){
		visible=show;
	}
}
