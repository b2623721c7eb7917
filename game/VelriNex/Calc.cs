using System;

namespace VelriNex
{
	public static class Calc
	{
		// One damage for each chara 0 owned.
		public static double GetTapDamage (int num) {
			return num;
		}

		// The cost grows by the chara's rate for each one owned.
		public static double CostChara (double cost, long num, int id) {
			return cost * Math.Pow(double.Parse(App.chara[id][(int)CHARA_CSV.RATE]), num);
		}
	}
}
