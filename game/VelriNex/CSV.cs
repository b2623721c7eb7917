namespace VelriNex
{
	// Columns of the chara table; NUM is last.
	public enum CHARA_CSV
	{
		ID, NAME, COST, RATE, WALK, DESTROY, ATTACK, TITLE, MES, LOCK_MES, EVO, NUM
	}

	// Columns of the item table; NUM is last.
	public enum ITEM_CSV
	{
		ID, NAME, NUM
	}
}
