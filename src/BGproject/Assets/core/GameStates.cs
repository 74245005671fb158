/*
 * Holds one snapshot of the game state as plain fields, arrays and a stack. The bool constructor
 * builds a fresh state, and the copy constructor gives the copy its own arrays and stack, so later
 * edits to the source's arrays do not reach a stored snapshot.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public struct GameStates
{
    public string[] memberName;
    public int[] memberID;
    public Stack<int> turnOrder;
	/***
	* 海上での位置情報
	* 空間ID101 ～ 108 に対応　0は未命名
	* 1-8: 怪獣
	* 9-12: 出航資源
	***/
	public int leviathPosition;
	public int leviathEnergy;
	public int[] shipPosition;
	/***
	 * 陸地の位置情報
	***/
	/**** 1つ目が地底　4000       ****/
	/**** 2つ目が空間被覆効果　5000 ****/
	/**** 3つ目が陸地の名前       ****/
	/*****************************/
	/****       空間被覆     ******/
	/****        名前       ******/
	public int[] mineTilePosition;
    public bool[] landFlooded;
    public int[] LeveeTilePosition;
	/***
	空間ID別
	501-505: 艦載ヘリ，506: スクランブル，搭乗者ID
	***/
	public int[] cardPosition;
    public string LogText;

    /// <summary>
    /// The bool is not read. Five member slots start with empty names and ID -1, and the position
    /// arrays start at 0.
    /// </summary>
    public GameStates (bool argu){
        int memberNum = 5;
        memberName = new string[memberNum];
        memberID = new int[memberNum];
        for (int i = 0; i < memberNum; i++) {
            memberName[i] = "";
            memberID[i] = -1;
        }
        turnOrder = new Stack<int>();
        leviathPosition = -1;
        leviathEnergy = -1;
        shipPosition = new int[4];
        mineTilePosition = new int[10];
        landFlooded = new bool[5];
        LeveeTilePosition = new int[5];
        // 66 slots, the same count as the card name and alias tables in
        // MonoBehaviourPunCallbacksLeviathUtilities.
        cardPosition = new int[66];
        LogText = "";
    }

    /// <summary>
    /// The source needs its arrays set; default(GameStates) has null arrays, and the Clone calls
    /// would throw.
    /// </summary>
    public GameStates (GameStates gameStatesArgu){
        memberName = gameStatesArgu.memberName.Clone() as string[];
        memberID = gameStatesArgu.memberID.Clone() as int[];
        int[] tmp = gameStatesArgu.turnOrder.ToArray ();
        // ToArray lists the top first, and the Stack constructor pushes in order. Pushes of 1 then
        // 2 give [2,1]; reversed, that is [1,2], and the new stack again has 2 on top. Without the
        // reversal the copy would be upside down.
        Array.Reverse (tmp);
        turnOrder = new Stack<int> (tmp);
        leviathPosition = gameStatesArgu.leviathPosition;
        leviathEnergy = gameStatesArgu.leviathEnergy;
        shipPosition = gameStatesArgu.shipPosition.Clone() as int[];
        mineTilePosition = gameStatesArgu.mineTilePosition.Clone() as int[];
        landFlooded = gameStatesArgu.landFlooded.Clone() as bool[];
        LeveeTilePosition = gameStatesArgu.LeveeTilePosition.Clone() as int[];
        cardPosition = gameStatesArgu.cardPosition.Clone() as int[];
        LogText = gameStatesArgu.LogText;
    }
}
