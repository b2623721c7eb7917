// Stand-in for the offer-wall ad plugin, an outside service: the wall is never open here.
public class AD_NoahManager {
	public static AD_NoahManager instance = new AD_NoahManager();

	public bool IsOpenWallCheck () {
		return false;
	}
}
