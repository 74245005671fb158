/*
 * Serves fixed board lookups for a 32-cell sea grid and keeps a stored copy of the game state. The
 * constructor fills the tables: lands a tsunami can reach from each cell, eight four-cell sonar
 * areas, cell neighbours and two parallel 66-entry card tables. Query methods take 1-based cell
 * numbers and return the tables' own lists, so a caller that edits a result changes the table.
 * RetentGameStates keeps a copy made by the GameStates copy constructor, and the other two state
 * methods read or update that copy.
 */
using Photon.Pun;
using System.Collections.Generic;
using UnityEngine;

public class MonoBehaviourPunCallbacksLeviathUtilities : MonoBehaviourPunCallbacks
{
	[SerializeField]
	private GameObject[] mySeaGrid;
    private List<int>[] TSUNAMIAttackList;
	private List<int>[] SeaAriaLists;
	private List<int>[] AdjacentSeaGridsList;
	private string[] CardNameList;
	private string[] CardAliasList;

    //ゲームデータ保管領域
    GameStates retentGameStates;

    /// <summary>
    /// Lands are indexed 0 to 4. Each reach list picks a land and falls back to a neighbouring land
    /// when the first is flooded: lists 1 to 4 reach land 1 or 3 only past a flooded land 0, 2 or
    /// 4. Cell 2 is in lists 0 and 1, so it gives [0], or [1] once land 0 is flooded and land 1 is
    /// not. A cell in no list gives an empty list, and the Contains checks keep entries unique.
    /// </summary>
    public List<int> GetCanTSUNAMIAttackLand(int leviathPositionArgu,bool[] landFloodedArgu)
	{
		List<int> CanTSUNAMIAttackLand = new List<int>();
		//リストは距離ごとに作っているのでそのままvar型でつくれない
		if(TSUNAMIAttackList[0].Contains(leviathPositionArgu))
		{
			if(!landFloodedArgu[0] && !CanTSUNAMIAttackLand.Contains(0))//水没していない且つ列挙リストになければ追加
				CanTSUNAMIAttackLand.Add(0);
		}
		if(TSUNAMIAttackList[1].Contains(leviathPositionArgu))
		{
			if(!landFloodedArgu[0] && !CanTSUNAMIAttackLand.Contains(0))
				CanTSUNAMIAttackLand.Add(0);
			if( landFloodedArgu[0] && !landFloodedArgu[1] && !CanTSUNAMIAttackLand.Contains(1))
				CanTSUNAMIAttackLand.Add(1);
		}
		if(TSUNAMIAttackList[2].Contains(leviathPositionArgu))
		{
			if(!landFloodedArgu[2] && !CanTSUNAMIAttackLand.Contains(2))
				CanTSUNAMIAttackLand.Add(2);
			if( landFloodedArgu[2] && !landFloodedArgu[1] && !CanTSUNAMIAttackLand.Contains(1))
				CanTSUNAMIAttackLand.Add(1);
		}
		if(TSUNAMIAttackList[3].Contains(leviathPositionArgu))
		{
			if(!landFloodedArgu[2] && !CanTSUNAMIAttackLand.Contains(2))
				CanTSUNAMIAttackLand.Add(2);
			if( landFloodedArgu[2] && !landFloodedArgu[3] && !CanTSUNAMIAttackLand.Contains(3))
				CanTSUNAMIAttackLand.Add(3);
		}
		if(TSUNAMIAttackList[4].Contains(leviathPositionArgu))
		{
			if(!landFloodedArgu[4] && !CanTSUNAMIAttackLand.Contains(4))
				CanTSUNAMIAttackLand.Add(4);
			if( landFloodedArgu[4] && !landFloodedArgu[3] && !CanTSUNAMIAttackLand.Contains(3))
				CanTSUNAMIAttackLand.Add(3);
		}
		if(TSUNAMIAttackList[5].Contains(leviathPositionArgu))
		{
			if(!landFloodedArgu[4] && !CanTSUNAMIAttackLand.Contains(4))
				CanTSUNAMIAttackLand.Add(4);
		}
		return CanTSUNAMIAttackLand;
	}

	public List<int> GetSeaAriaList(int pos){
		int lenSeaA = SeaAriaLists.Length;
		// Each cell from 1 to 32 is in exactly one area, so the first match is the only one;
		// numbers outside that range get a new empty list.
		for(int i = 0; i < lenSeaA; i++){
			if(SeaAriaLists[i].Contains(pos))
				return SeaAriaLists[i];
		}
		return (new List<int>());
	}

	public List<int> GetAdjacentSeaGrids(int pos){
		// Cell 9 maps to entry 8, which is {8,10,1}; numbers outside 1 to 32 get a new empty list
		// instead of an index error.
		if(pos < 1 || 32 < pos)
			return (new List<int>());
		return AdjacentSeaGridsList[pos-1];
	}
	
	/// <summary>
	/// There is no range check, so i must be 0 to 65; the same i in GetCardAlias gives the alias of
	/// the same card.
	/// </summary>
	public string GetCardName(int i)
	{
		return CardNameList[i];
	}

	public string GetCardAlias(int i)
	{
		return CardAliasList[i];
	}

	public Vector3 GetSeaGridPosition(int i)
	{
		// Cells are 1-based, so cell i is element i-1; Vector3 is a value type, so setting z to -1
		// changes only the returned copy.
		Vector3 retentPosition = mySeaGrid[i-1].transform.localPosition;
		retentPosition.z = -1;
		return retentPosition;
	}

	public Vector3 GetSeaGridAngle(int i)
	{
		return mySeaGrid[i-1].transform.localEulerAngles;
	}

    //Data SaveController
    public void RetentGameStates (GameStates gameStatesArgu){
        // Copying here gives the stored state its own arrays and turn stack, so later edits by the
        // caller do not alter it.
        retentGameStates = new GameStates (gameStatesArgu);
    }

    public GameStates CallRetentedGameStates (){
        // The struct is returned by value, but its arrays are shared, so editing them through the
        // result changes the stored state.
        return retentGameStates;
    }

    public void RetentInGameMember (string[] memberNameArgu ,int[] memberIDArgu){
        // This works even before RetentGameStates is called; it then writes into the default
        // state, whose other arrays stay null.
        retentGameStates.memberName = memberNameArgu.Clone() as string[];
        retentGameStates.memberID = memberIDArgu.Clone() as int[];
    }

	/// <summary>
	/// Builds the lookup tables. TSUNAMIAttackList holds six reach lists that
	/// GetCanTSUNAMIAttackLand reads by index, and a cell can be in several of them (cell 3 is in
	/// lists 0 and 3). Entry k of AdjacentSeaGridsList holds the neighbours of cell k+1, so cell 1
	/// has {2,9}.
	/// </summary>
	public MonoBehaviourPunCallbacksLeviathUtilities()
	{
        //リスト関連
        //マップの海部分(クリック可能範囲)
        mySeaGrid = new GameObject[32];
        //距離ごと攻撃可能陸地のリスト
        TSUNAMIAttackList = new List<int>[]
        {
            new List<int>{2,3,11,12,21,22,30,31},
            new List<int>{1,2,8,9,17},
            new List<int>{4,5,13,14,23,24,32},
            new List<int>{3,4,10,11,18,19,26},
            new List<int>{6,7,15,16,25},
            new List<int>{5,6,12,13,20,21,27,28}
        };
		//SONAR用海エリアをまとめたもの
		SeaAriaLists = new List<int>[]
		{
			new List<int>{1,8,9,10},
			new List<int>{2,3,11,12},
			new List<int>{4,5,6,13},
			new List<int>{7,14,15,16},
			new List<int>{17,18,19,26},
			new List<int>{20,27,28,29},
			new List<int>{21,22,30,31},
			new List<int>{23,24,25,32}
		};
		//隣接したエリアをまとめたもの
		AdjacentSeaGridsList = new List<int>[]
		{
			new List<int>{2,9},
			new List<int>{1,3},
			new List<int>{2,4,11},
			new List<int>{3,5},
			new List<int>{4,6,13},
			new List<int>{5,7},
			new List<int>{6,15},
			new List<int>{9,17},
			new List<int>{8,10,1},
			new List<int>{9,11,19},
			new List<int>{10,12,3},
			new List<int>{11,13,21},
			new List<int>{12,14,5},
			new List<int>{13,15,23},
			new List<int>{14,16,7},
			new List<int>{15,25},
			new List<int>{8,18},
			new List<int>{17,19,26},
			new List<int>{18,20,10},
			new List<int>{19,21,28},
			new List<int>{20,22,12},
			new List<int>{21,23,30},
			new List<int>{22,24,14},
			new List<int>{23,25,32},
			new List<int>{16,24},
			new List<int>{18,27},
			new List<int>{26,28},
			new List<int>{27,29,20},
			new List<int>{28,30},
			new List<int>{29,31,22},
			new List<int>{30,32},
			new List<int>{24,31}
		};
		//リスト類はここまで

		CardNameList = new string[]
		{
			"Day1SONAR",
			"Day1SONAR (1)",
			"Day1SONAR (2)",
			"Day1SONAR (3)",
			"Day1SONAR (4)",
			"Day1SONAR (5)",
			"Day1KANNAI",
			"Day1KANNAI (1)",
			"Day1Levee",
			"Day1Levee (1)",
			"Day1Departure",
			"Day2NetworkedSONAR",
			"Day2KANNAI",
			"Day2KANNAI (1)",
			"Day2Levee",
			"Day2Departure",
			"Day2Awakening",
			"Day3KANNAI",
			"Day3KANNAI (1)",
			"Day3YATAGARASU",
			"Day3Levee",
			"Day3Restration",
			"Day3Departure",
			"Day3Awakening",
			"Day3Awakening (1)",
			"Day4SONAR",
			"Day4KANNAI",
			"Day4KANNAI (1)",
			"Day4KANNAI (2)",
			"Day4KANNAI (3)",
			"Day4KANNAI (4)",
			"Day4YATAGARASU",
			"Day4YATAGARASU (1)",
			"Day4Scramble",
			"Day4Awakening",
			"Day4Awakening (1)",
			"Day4Awakening (2)",
			"Day4Awakening (3)",
			"1stAncientMemory",
			"2ndRapidDeepCurrent",
			"2ndInnavigabileCondition",
			"2ndVolcanusResonance",
			"2ndWhirlpool",
			"2ndManipulateWeather",
			"2ndAssaultForm",
			"3rdGliding",
			"3rdSteamExplosion",
			"3rdBoostEvolving",
			"3rdSevenSuns",
			"3rdFlyRush",
			"3rdSHIGARANAMI",
			"QuickMove",
			"QuickMove (1)",
			"QuickMove (2)",
			"ExtremeTides",
			"ExtremeTides (1)",
			"ExtremeTides (2)",
			"VolcanusQuake",
			"VolcanusQuake (1)",
			"YggdrasusSprout",
			"PredateFishes",
			"PredateFishes (1)",
			"PredateFishes (2)",
			"CorossiveGust",
			"CorossiveGust (1)",
			"Clairvoyance"
		};

		// Entry i here is the alias of CardNameList[i]; both tables hold 66 entries, and suffixed
		// copies such as "Day1SONAR (1)" share the alias of their base card.
		CardAliasList = new string[]
		{
			"ソナー",
			"ソナー",
			"ソナー",
			"ソナー",
			"ソナー",
			"ソナー",
			"超音波機雷",
			"超音波機雷",
			"堤防建設",
			"堤防建設",
			"出航",
			"ネットワーク･ソナー",
			"超音波機雷",
			"超音波機雷",
			"堤防建設",
			"出航",
			"怪獣覚醒",
			"超音波機雷",
			"超音波機雷",
			"艦載ヘリ｢ヤタガラス｣",
			"堤防建設",
			"復旧ドローン",
			"出航",
			"怪獣覚醒",
			"怪獣覚醒",
			"ソナー",
			"超音波機雷",
			"超音波機雷",
			"超音波機雷",
			"超音波機雷",
			"超音波機雷",
			"艦載ヘリ｢ヤタガラス｣",
			"艦載ヘリ｢ヤタガラス｣",
			"スクランブル",
			"怪獣覚醒",
			"怪獣覚醒",
			"怪獣覚醒",
			"怪獣覚醒",
			"古代の記憶",
			"高速深海流",
			"航行不能波",
			"ボルカルス共鳴",
			"渦潮",
			"天候操作",
			"急襲形態",
			"海面滑空",
			"水蒸気爆発",
			"進化加速",
			"発光する七つの心臓",
			"押し寄せる稚魚",
			"超臨界水流シガラナミ",
			"瞬発移動",
			"瞬発移動",
			"瞬発移動",
			"異常潮流",
			"異常潮流",
			"異常潮流",
			"ボルカルス地震",
			"ボルカルス地震",
			"ユグドラサス発芽",
			"魚群捕食",
			"魚群捕食",
			"魚群捕食",
			"腐食突風",
			"腐食突風",
			"思考感知"
		};
	}
}
