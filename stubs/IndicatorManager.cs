// Stand-in for the native activity indicator plugin: no indicator is ever showing here.
public class IndicatorManager {
	public static IndicatorManager instance = new IndicatorManager();

	public bool IsShowing () {
		return false;
	}
}
