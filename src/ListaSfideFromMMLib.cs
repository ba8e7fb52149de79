/*
 * Data shapes for leaderboard replies and for two-player challenges between P0 and P1, where each
 * challenge holds rounds and each round holds MatrixData plus one PlayerRoundData per player.
 * Wrapper classes carry the payload under a Success field. Constructors, where present, give
 * collections and most strings non-null starting values. ObscuredPlayerRoundData mirrors
 * PlayerRoundData with ObscuredInt fields, and its Decrypt copies the values back into a plain
 * PlayerRoundData.
 */
using UnityEngine;
using System.Collections.Generic;
using IxdeVik;


/// <summary>
/// Has no constructor, so Success stays null until it is assigned.
/// </summary>
public class LeaderboardInfoContainer{
	public LeaderboardInfo Success;
}

public class LeaderboardInfo{
	public MeInLeaderboard[] myPositionAndRank;
	public LeaderboardUser[] topWorldRankers;
	public LeaderboardUser[] topFriendsRankers;
	public LeaderboardUser[] myScoreDownArray;
	public LeaderboardUser[] myScoreUpArray;
}

public class LeaderboardUser{
	public string username;
	public float rating;
	public int posizione;
	public string avatar;
}

public class MeInLeaderboard{
	public int position;
	public float rating;
}

/// <summary>
/// The three-argument constructor leaves posizione at its default of 0; use the four-argument one
/// when the position is known.
/// </summary>
public class UtentiInClassifica{
	public int posizione;
	public string username;
	public float rating;
	public string avatar;
	
	
	public UtentiInClassifica(string username, float rating, string avatar){
		this.username = username;
		this.rating = rating;
		this.avatar = avatar;
	}
	
	public UtentiInClassifica(string username, float rating, int posizione, string avatar) {
		this.username = username;
		this.rating = rating;
		this.posizione = posizione;
		this.avatar = avatar;
	}
}




/// <summary>
/// The constructor gives Rounds a zero-length array and Winner an empty Win. It leaves the P0/P1
/// rating-delta and Monete strings and ChallengeClosedInformations null, and Vinta false.
/// </summary>
public class ListaSfideFromMMLib{
	public string Status;
	public string Id ;
	public string P0 ;
	public string P1;
	public string P0Avatar;
	public string P1Avatar;
	public string P0RatingDelta;
	public string P1RatingDelta;
	public string P0Monete;
	public string P1Monete ;
	public Round[] Rounds;
	public bool Vinta;
	public ChallengeClosedInformation ChallengeClosedInformations;
	public Win Winner;
	public int monete;
	public string updatedAt;
	public ListaSfideFromMMLib(){
		this.Status = string.Empty;
		this.Id = string.Empty;
		this.P0 = string.Empty;
		this.P1 = string.Empty;
		this.P0Avatar = string.Empty;
		this.P1Avatar = string.Empty;
		this.Rounds = new Round[0];
		this.Winner = new Win();
		this.monete = 0;
		this.updatedAt = string.Empty;
	}
}

public class Win{
	public string Username;
}


/// <summary>
/// Every numeric field starts at zero, and Status starts empty. P0MaxTrovate and P1MaxTrovate are
/// not set in the constructor, so they take the int default of 0.
/// </summary>
public class ChallengeClosedInformation{
	public string Status;
	public float P0RatingDelta;
	public float P1RatingDelta;
	public float P0StartRating;
	public float P1StartRating;
	public float P0EndRating;
	public float P1EndRating;
	public int P0Monete;
	public int P1Monete;
	public int P0NumeriTrovati;
	public int P1NumeriTrovati;
	public int P0MaxCombo;
	public int P1MaxCombo;
	public int P0MaxCombinazione;
	public int P1MaxCombinazione;
	public int P0MaxTrovate;
	public int P1MaxTrovate;
	public int P0maxLunghezzaTeorica;
	public int P1maxLunghezzaTeorica;
	public int P0Messaggi;
	public int P1Messaggi;
	public ChallengeClosedInformation(){
		P0Messaggi = 0;
		P1Messaggi = 0;
		this.Status = string.Empty;
		this.P0RatingDelta = 0f;
		this.P1RatingDelta = 0f;
		this.P0StartRating = 0f;
		this.P1StartRating = 0f;
		this.P0EndRating = 0f;
		this.P1EndRating = 0f;
		this.P0Monete = 0;
		this.P1Monete = 0;
		this.P0NumeriTrovati = 0;
		this.P1NumeriTrovati = 0;
		this.P0MaxCombo = 0;
		this.P1MaxCombo = 0;
		this.P0MaxCombinazione = 0;
		this.P1MaxCombinazione = 0;
		this.P0maxLunghezzaTeorica = 0;
		this.P1maxLunghezzaTeorica = 0;
	}
}
	/// <summary>
	/// Has no constructor, so Success is null until it is set.
	/// </summary>
	public class ListaSfideDopoEndTurn{
		public ListaSfideFromMMLib Success;
	}

public class Round{

	public MatrixData Matrix;
	public string Status ;
	public PlayerRoundData P0Data;
	public PlayerRoundData P1Data;
	public string P0StartTime;
	public string P1StartTime;
	
	public Round(){
		// Status starts as "Nope", not empty, so a check for an empty Status will not match a
		// freshly built round.
		this.Status = "Nope";
		this.P0StartTime = string.Empty;
		this.P1StartTime = string.Empty;
		// Matrix and both player slots are built at once, so a new Round can be read without null
		// checks on them.
		this.Matrix = new MatrixData();
		this.P0Data = new PlayerRoundData();
		this.P1Data = new PlayerRoundData();
	}
}

public class MatrixData{
	public GraphNode[] G;
	public Dictionary<string, int[]> S ;
	public int[] F ;
	
	public MatrixData(){
		// The array has 16 slots, but no GraphNode is put in them, so every entry is null until it
		// is filled or the array is replaced.
		this.G = new GraphNode[16];
		this.S = new Dictionary<string, int[]>();
		this.F = new int[0];
	}
}

public class GraphNode{
	public int P  ;
	public int N  ;
	public int I ;
	
	public GraphNode(){
		this.P = 0;
		this.N = 0;
		this.I = 0;
	}
}

public class PlayerRoundData{
	public int punteggio;
	public int maxCombo;
	public int giuste;
	public int errate;
	public int[] cammminoConPiuPunti;
	public int[] camminoMassimo;
	public Dictionary<string, int[]> numeriTrovati ;
	public string Status ;
	public int maxLunghezza;
	public int moneteSpese;
	public string id;
	public string idSfida;
	public int maxTrovate;
	public int maxLunghezzaTeorica;
	public int check;
	public int striscieUsateSuSei;
	public int moltiplicatoriUsatiSuSei;
	public bool timeoutUsato;
	
	/// <summary>
	/// A new instance has Status "NOT_PLAYED", empty arrays and an empty numeriTrovati dictionary.
	/// The id and idSfida fields stay null, and maxLunghezza keeps its default of 0.
	/// </summary>
	public PlayerRoundData(){
		striscieUsateSuSei = 0;
		moltiplicatoriUsatiSuSei = 0;
		this.punteggio = 0;
		this.maxCombo = 0;
		this.giuste = 0;
		this.errate = 0;
		this.numeriTrovati = new Dictionary<string, int[]>();
		this.cammminoConPiuPunti = new int[0];
		this.camminoMassimo = new int[0];
		this.Status = "NOT_PLAYED";
		this.moneteSpese = 0;
		this.maxTrovate = 0;
		this.maxLunghezzaTeorica = 0;
		this.check = 0;
		timeoutUsato = false;
	}
}

/// <summary>
/// Counterpart of PlayerRoundData whose numbers are held as Anti-Cheat Toolkit ObscuredInt values.
/// It has no striscieUsateSuSei, moltiplicatoriUsatiSuSei or timeoutUsato fields.
/// </summary>
public class ObscuredPlayerRoundData{
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt punteggio;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt maxCombo;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt giuste;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt errate;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] cammminoConPiuPunti;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] camminoMassimo;
	public Dictionary<string, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[]> numeriTrovati;
	public string Status;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt maxLunghezza;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt moneteSpese;
	public string id;
	public string idSfida;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt maxTrovate;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt maxLunghezzaTeorica;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt check;
	
	public ObscuredPlayerRoundData(){
		// Int literals are stored through ObscuredInt's implicit conversion from int.
		this.punteggio = 0;
		this.maxCombo = 0;
		this.giuste = 0;
		this.errate = 0;
		this.numeriTrovati = new Dictionary<string, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[]>();
		this.cammminoConPiuPunti = new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[0];
		this.camminoMassimo = new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[0];
		this.Status = "NOT_PLAYED";
		this.moneteSpese = 0;
		this.maxTrovate = 0;
		this.maxLunghezzaTeorica = 0;
		this.check = 0;
	}
	
	/// <summary>
	/// Builds a fresh PlayerRoundData and reads each ObscuredInt back as an int through the
	/// implicit conversion. Arrays and dictionary values are copied element by element into new int
	/// arrays, so the result shares no array with this object. The three fields this class lacks
	/// keep PlayerRoundData's defaults of 0, 0 and false.
	/// </summary>
	public PlayerRoundData Decrypt() {
		PlayerRoundData playerRoundData = new PlayerRoundData();
		
		playerRoundData.punteggio = punteggio;
		playerRoundData.maxCombo = maxCombo;
		playerRoundData.giuste = giuste;
		playerRoundData.errate = errate;
		
		List<int> px = new List<int>();
		// The int loop variable converts each element as it is read. If the array has been set to
		// null, this foreach throws NullReferenceException.
		foreach (int val in cammminoConPiuPunti)
			px.Add(val);
		playerRoundData.cammminoConPiuPunti = px.ToArray();
	
		List<int> px2 = new List<int>();
		foreach (int val in camminoMassimo)
			px2.Add(val);
		playerRoundData.camminoMassimo = px2.ToArray();
		
		// The source dictionary has unique keys, so Add into the new, empty dictionary cannot hit
		// a duplicate. Each key gets its own copied int array.
		foreach (KeyValuePair<string, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[]> nt in numeriTrovati) {
			List<int> px3 = new List<int>();
			foreach (int val in nt.Value)
				px3.Add(val);
			playerRoundData.numeriTrovati.Add(nt.Key, px3.ToArray());
		}
		
		// Status, id and idSfida are strings and are assigned as references.
		playerRoundData.Status = Status;
		playerRoundData.maxLunghezza = maxLunghezza;
		playerRoundData.moneteSpese = moneteSpese;
		playerRoundData.id = id;
		playerRoundData.idSfida = idSfida;
		playerRoundData.maxTrovate = maxTrovate;
		playerRoundData.maxLunghezzaTeorica = maxLunghezzaTeorica;
		playerRoundData.check = check;
		
		return playerRoundData;
	}
}
