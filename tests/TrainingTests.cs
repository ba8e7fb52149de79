using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 12: training, a set of three timed rounds on a 4x4 board, their summaries and the saved sets.</summary>
[Collection("game")]
public class TrainingTests
{
	/// <summary>The 3-2-1 countdown; a round's clock: 0.75 s, the free 10 s freeze, 120 s.</summary>
	const float Countdown = 3.5f, Round = 132f;

	static AllenamentoManager Board { get { return UnityEngine.Object.FindObjectsOfType(typeof(AllenamentoManager)).Cast<AllenamentoManager>().Single(); } }
	static RiassuntoMatchManager Summary { get { return UnityEngine.Object.FindObjectsOfType(typeof(RiassuntoMatchManager)).Cast<RiassuntoMatchManager>().Single(); } }
	static int Target { get { return int.Parse(Board.daTrovareText.text); } }
	static int Points { get { return int.Parse(Board.puntiText.text); } }

	/// <summary>Offline in the menu; a new set's first round, past its countdown.</summary>
	static AllenamentoData[] NewSet()
	{
		Game.Start();
		Player.Tap("DuePuntoZeroAvanti");
		Player.Tap("ProcediOffline");
		Player.Wait(3);
		Game.CloseTutorial();
		Player.Tap("NuovaPartita");
		Player.Wait(1);
		Player.Tap("Allenamento");
		Player.Wait(Countdown);
		return MenuPrincipaleManager.instance.allenamenti.Values.Last();
	}

	/// <summary>Tiles (indices) one next to the other whose numbers add up to sum, the first found that ok accepts.</summary>
	static int[] Path(int sum, Func<List<Casella>, bool> ok = null)
	{
		List<Casella> found = null;
		Action<List<Casella>, int> dfs = null;
		dfs = (p, s) => {
			if (found != null || s > sum)
				return;
			if (s == sum && p.Count > 1 && (ok == null || ok(p)))
				found = p.ToList();
			foreach (Casella c in p.Last().adiacenti.Where(c => !p.Contains(c)).ToList())
			{
				p.Add(c);
				dfs(p, s + c.numero);
				p.RemoveAt(p.Count - 1);
			}
		};
		foreach (Casella c in Board.matrice)
			dfs(new List<Casella> { c }, c.numero);
		return found == null ? null : found.Select(c => c.indice).ToArray();
	}

	/// <summary>Two neighbours whose sum is not the target.</summary>
	static int[] Wrong()
	{
		var m = Board.matrice;
		return new[] { new[] { 0, 1 }, new[] { 0, 4 }, new[] { 1, 5 } }.First(p => m[p[0]].numero + m[p[1]].numero != Target);
	}

	static void Drag(params int[] tiles)
	{
		Player.Drag(tiles.Select(i => "Casella" + i).ToArray());
	}

	[Fact]
	public void ASetOfThreeRoundsIsSummedUpSavedAndContinued()
	{
		var ads = NewSet();
		for (int r = 0; r < 3; r++)
		{
			int[] path = Path(Target);
			Drag(path);
			Assert.Equal(Points, ads[r].punteggio);
			Assert.True(Points >= path.Length);
			Player.Wait(Round);
			Assert.Equal(ads[r].punteggio + "", string.Concat(Summary.pm.cifre.Select(c => c.text)));
			Assert.Equal(path.Length + "", Summary.combinazionePiuLunga.text);
			Assert.Equal(ads.Sum(a => a.punteggio) + "", Summary.totale.text);
			if (r < 2)
				Player.Tap("ProssimoMatch");
			Player.Wait(Countdown);
		}
		Assert.DoesNotContain("ProssimoMatch", Player.Buttons());
		Player.Tap("Menu");
		Assert.True(Game.Shows("3/3 - " + ads.Sum(a => a.punteggio)));

		// A set left after its first round: listed as saved, continued from the preview, abandoned.
		Game.Start(Application.persistentDataPath);
		Player.Tap("ProcediOffline");
		Player.Wait(3);
		Game.CloseTutorial();
		Player.Tap("NuovaPartita");
		Player.Wait(1);
		Player.Tap("Allenamento");
		Player.Wait(Countdown + Round);
		Player.Tap("Menu");
		Assert.True(Game.Shows("1/3 - "));
		Assert.True(Game.Shows("3/3 - "));
		Player.Tap("AllenamentoSalvato_0");
		Player.Tap("ContinuaAllenamento");
		Player.Wait(Countdown);
		Assert.True(MenuPrincipaleManager.instance.allenamenti.Values.Last()[1].played);
		Player.Back();
		Assert.True(Game.Shows("Are you sure you want to leave the training?"));
		Player.Tap("Si");
		Player.Wait(1);
		Assert.Contains("NuovaPartita", Player.Buttons());
		Assert.True(Game.Shows("1/3 - "));
		Assert.False(MenuPrincipaleManager.instance.allenamenti.Values.Last()[1].played);
		Player.Tap("EliminaAllenamento_0");
		Player.Tap("Si");
		Assert.False(Game.Shows("1/3 - "));
		Assert.True(Game.Shows("3/3 - "));
	}

	/// <summary>
	/// A path of 2+ neighbours adding up to the target: 1 point a tile, +1 a DoppiaCasella, +2 a
	/// TriplaCasella, x2 with a DoppiaEspressione, x2 with double points, +1/+3/+5 from the 4th/6th/8th
	/// in a row. A wrong sum resets the combo; one tile, or a tile not next to the last, counts nothing.
	/// </summary>
	[Fact]
	public void PathsAreScoredByTilesBonusesAndCombo()
	{
		var ads = NewSet();
		int target = Target;
		int[] path = Path(target);
		Drag(path);
		Assert.Equal(path.Length, Points);
		Assert.Equal("x1", Board.bcm.comboText.text);
		Assert.NotEqual(target, Target);

		Drag(Wrong());
		Drag(0);
		Drag(0, 5);
		Assert.Equal(path.Length, Points);
		Assert.Equal("", Board.bcm.comboText.text);
		Assert.Equal(1, ads[0].giuste);
		Assert.Equal(1, ads[0].errate);

		for (int combo = 1; combo <= 5; combo++)
		{
			int before = Points;
			if (combo == 5)
				Player.Tap("AiutoDoppio");
			path = Path(Target);
			Drag(path);
			Assert.Equal(before + path.Length * (combo == 5 ? 2 : 1) + (combo > 3 ? 1 : 0), Points);
		}

		// The third round has bonus tiles.
		for (int r = 0; r < 2; r++)
		{
			Player.Wait(Round);
			Player.Tap("ProssimoMatch");
			Player.Wait(Countdown);
		}
		for (int i = 0; i < 4; i++)
		{
			path = Path(Target, p => p.Any(c => c.tb != TipoBonus.None)) ?? Path(Target);
			var tb = path.Select(t => Board.matrice[t].tb).ToList();
			int before = Points;
			Drag(Wrong());
			Drag(path);
			int expected = path.Length + tb.Count(b => b == TipoBonus.DoppiaCasella) + 2 * tb.Count(b => b == TipoBonus.TriplaCasella);
			Assert.Equal(before + expected * (tb.Contains(TipoBonus.DoppiaEspressione) ? 2 : 1), Points);
		}
	}

	/// <summary>
	/// Double points: 3 a round, then 6 shared by the set, each for the next right path. The freeze:
	/// the free 10 s at the start of each round, and 10 s more once a set. The quit popup stops the clock.
	/// </summary>
	[Fact]
	public void HelpsKeepTheirBudgetsAndTheClockItsPauses()
	{
		var ads = NewSet();
		Player.Wait(9);
		Player.Tap("AiutoStop");
		Assert.DoesNotContain("AiutoStop", Player.Buttons());
		Player.Back();
		Player.Wait(10);
		Player.Tap("No");
		Player.Wait(10);
		Assert.Equal("2:00", Board.tempoText.text);
		Player.Wait(2);
		Assert.Equal("1:58", Board.tempoText.text);

		for (int i = 1; i <= 9; i++)
		{
			Player.Tap("AiutoDoppio");
			Assert.DoesNotContain("AiutoDoppio", Player.Buttons());
			Drag(Wrong());
			Assert.DoesNotContain("AiutoDoppio", Player.Buttons());
			Drag(Path(Target));
			Assert.Equal(Math.Max(0, i - 3), ads[0].moltiplicatoriUsatiSuSei);
		}
		Assert.DoesNotContain("AiutoDoppio", Player.Buttons());
		Player.Wait(Round);
		Player.Tap("ProssimoMatch");
		Player.Wait(Countdown);
		Assert.DoesNotContain("AiutoStop", Player.Buttons());
		for (int i = 1; i <= 3; i++)
		{
			Player.Tap("AiutoDoppio");
			Drag(Path(Target));
		}
		Assert.DoesNotContain("AiutoDoppio", Player.Buttons());

		// A touch with double points on and no tile leaves no looping sound behind.
		Player.Wait(Round);
		Player.Tap("ProssimoMatch");
		Player.Wait(Countdown);
		Player.Tap("AiutoDoppio");
		Player.Tap("Plancia");
		Assert.DoesNotContain(Engine.AllLiveObjects(), g => g.GetComponent<AudioSource>() != null && g.GetComponent<AudioSource>().loop);
	}

	/// <summary>At 0:00 input stops, a path still held is scored, and the summary takes the board's place.</summary>
	[Fact]
	public void APathHeldWhenTheClockEndsCounts()
	{
		var ads = NewSet();
		while (Board.tempoText.text != "0:01")
			Player.Step();
		int[] path = Path(Target);
		Engine.TouchDown(0, Engine.ScreenPointOf(Board.matrice[path[0]].gameObject).Value);
		Player.Step();
		foreach (int t in path.Skip(1))
		{
			Engine.TouchMove(0, Engine.ScreenPointOf(Board.matrice[t].gameObject).Value);
			Player.Step();
		}
		Player.Wait(5);
		Engine.TouchUp(0);
		Player.Step();
		Assert.Equal(1, ads[0].giuste);
		Assert.Equal(path.Length + "", Summary.totale.text);
		Assert.Contains("Menu", Player.Buttons());
	}

	/// <summary>A round with nothing found: its summary's streak bar stays empty.</summary>
	[Fact]
	public void ARoundWithNothingFoundHasEmptyBars()
	{
		NewSet();
		Player.Wait(Round + 2);
		Assert.Equal(0f, Summary.slice1.dimensions.x);
	}
}
