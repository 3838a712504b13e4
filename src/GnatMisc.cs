using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Shared random helpers.
/// </summary>
public static class GnatMisc {

	public static System.Random random = new System.Random();

	/// <summary>
	/// A value in [0, max) that is not in taken; the caller leaves at least one free.
	/// </summary>
	public static int NextExcluding(System.Random random, int max, IEnumerable<int> taken){
		List<int> free = Enumerable.Range(0, max).Except(taken).ToList();
		return free[random.Next(free.Count)];
	}
}
