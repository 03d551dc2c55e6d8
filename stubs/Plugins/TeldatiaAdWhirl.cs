// Stand-in for the TeldatiaAdWhirl native ad-banner plugin: no banner, it only keeps whether one is shown.
public class TeldatiaAdWhirl {
	private static bool visible;
	
	public static void setVisible(bool show){
		visible=show;
	}
}
