/*
 * Checks random levels: the generated layout, restarting it and moving on to a larger one.
 * Reachable flood-fills from the player's piece over the field flattened bottom row first.
 * SpendEnergy uses it only to find that piece, then grows three pieces in a chain until the start
 * energy runs out.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RandomLevelTests
{
	/// <summary>Cells reachable from the player's piece through anything but walls.</summary>
	static HashSet<int> Reachable(string[] rows, out int start)
	{
		int w = rows[0].Length, h = rows.Length;
		// Reversing the rows puts the bottom row first, so a string index is the cell number. With
		// width 16, index 17 is column 1 of the second row from the bottom.
		string cells = string.Concat(rows.Reverse());
		start = cells.IndexOf('B');
		var seen = new HashSet<int> { start };
		var queue = new Queue<int>(seen);
		while (queue.Count > 0)
		{
			int c = queue.Dequeue();
			// Above and below are c ± w and are bounds-checked next. Left and right become -1 at a
			// row edge so they don't wrap, so at w 16 cell 16 has no left neighbour.
			foreach (int n in new[] { c - w, c + w, c % w > 0 ? c - 1 : -1, c % w < w - 1 ? c + 1 : -1 })
				if (n >= 0 && n < w * h && cells[n] != '#' && seen.Add(n)) queue.Enqueue(n);
		}
		return seen;
	}

	/// <summary>Grows the three pieces of the start energy on empty cells, ending the level.</summary>
	static void SpendEnergy(Game game)
	{
		string[] rows = game.Field();
		int w = rows[0].Length, at;
		Reachable(rows, out at);
		string cells = string.Concat(rows.Reverse());
		for (int i = 0; i < 3; i++)
		{
			// Each new piece goes on the first empty neighbour of the one placed before it, tried
			// in the order right, left, up, down.
			at = new[] { at + 1, at - 1, at + w, at - w }.First(n => cells[n] == '.');
			game.Do("cell " + at);
			// Marks the cell as taken so the next step does not pick it again.
			cells = cells.Substring(0, at) + "B" + cells.Substring(at + 1);
		}
	}

	[Fact]
	public void GeneratedFieldHasBordersThePlayerAndReachableErgs()
	{
		using (var game = new Game(seed: 3))
		{
			game.Do("press Random level");
			string[] rows = game.Field();
			Assert.Equal(12, rows.Length);
			Assert.All(new[] { rows[0], rows[rows.Length - 1] }, row => Assert.Equal(new string('#', 16), row));
			// Every row starts and ends with a wall, which together with the full top and bottom
			// rows closes the 16x12 field.
			Assert.All(rows, row => Assert.True(row[0] == '#' && row[15] == '#'));
			Assert.Equal(1, rows.Sum(r => r.Count(c => c == 'B')));
			int start;
			HashSet<int> reachable = Reachable(rows, out start);
			string cells = string.Concat(rows.Reverse());
			int[] ergs = Enumerable.Range(0, cells.Length).Where(c => cells[c] == 'e').ToArray();
			Assert.Equal(game.Controller.randomLevelErgCount, ergs.Length);
			Assert.All(ergs, e => Assert.Contains(e, reachable));
		}
		using (var game = new Game(seed: 104))
		{
			// No free cell lies at the distance the last drops need: they are left out, none goes under a wall.
			game.Do("press Random level");
			// With seed 104, every erg object on the field is drawn as an 'e', so no erg is hidden
			// under a wall.
			Assert.Equal(GameObject.FindGameObjectsWithTag("erg").Length, string.Concat(game.Field()).Count(c => c == 'e'));
		}
	}

	[Fact]
	public void RestartRebuildsTheSameLayout()
	{
		using (var game = new Game(seed: 3))
		{
			game.Do("press Random level");
			string[] before = game.Field();
			SpendEnergy(game);
			game.Do("wait 2");
			game.CloseAchievements();
			Assert.Contains("Window \"Random level finished\"", game.Do("look"));
			game.Do("press restart");
			Assert.Equal(before, game.Field());
			Assert.Equal(3, game.Controller.currentEnergy);
			Assert.Equal(1, game.Controller.statisticData.totalRandomLevelsFail);
		}
	}

	[Fact]
	public void NextGrowsTheFieldAndTheCounts()
	{
		using (var game = new Game(seed: 3))
		{
			game.Do("press Random level");
			SpendEnergy(game);
			game.Do("wait 2");
			game.CloseAchievements();
			game.Do("press next");
			string[] rows = game.Field();
			// The next level grows by either one column or one row.
			Assert.Contains(rows[0].Length + "x" + rows.Length, new[] { "17x12", "16x13" });
			Assert.Equal(11, game.Controller.randomLevelErgCount);
			Assert.Equal(11, game.Controller.randomLevelWallsPercent);
			Assert.Equal(11, string.Concat(rows).Count(c => c == 'e'));
			Assert.Equal(game.Controller.levelBonus, game.Controller.score);
			Assert.Equal(1, Achievements.randomLevelsCompleted);
		}
	}
}
