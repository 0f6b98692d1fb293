/*
 * Holds game flags (bools indexed by FLAG_ID) and four integer variables in a single instance that
 * survives scene loads. EventManager reads and changes them through GetFlag, SetFlag, GetVarible
 * and SetVariable. The save helpers turn both arrays into string arrays and back with ToString and
 * Parse, matching entries by position.
 */
using UnityEngine;

public class GameFlagManager : MonoBehaviour
{
	public static GameFlagManager Instance { get; private set; }


    // ゲームフラグ配列
	private	bool[]	gameFlags       = new bool[(int)FLAG_ID.FLAG_MAX] ;

    // アドベンチャーゲーム用の使い勝手のいいデータ
	private	int[]	gameVariables   = new int[4] ;
	
	//	セーブデータとして使う用のバージョン情報
	public	static readonly int	VERSION		=	1 ;
	public	bool	isLoadGame;

	public void Awake()
	{
		// The first instance becomes Instance and outlives scene loads. Any later copy, such as
		// one placed in a reloaded scene, destroys itself so the stored state is kept.
		if( Instance == null )
		{
			Instance	= this ;
			DontDestroyOnLoad(gameObject) ;		//	シーン上のオブジェクトを消したくない場合に指定します。
		}
		else
		{
			Destroy(gameObject) ;
		}
	}

	//	全てのフラグを折る
	public void	InitAllFlags()
	{
		for( int i = 0; i < gameFlags.Length ; i++ )
		{
			gameFlags[i]    =   false ;
		}
	}
	
	//	全ての変数に初期値を入れる
	public void	InitAllVariables()
	{
		for( int i = 0; i < gameVariables.Length ; i++ )
		{
			gameVariables[i] = 0 ;
		}
	}

	//	フラグを設定する
	public void	SetFlag( FLAG_ID id, bool setBool )
	{
	    gameFlags[(int)id]  =   setBool ;
	}
	
	//	フラグを返す(0〜)
	public	bool	GetFlag(int type)
	{
		return	gameFlags[type];
	}
	
	//	IDを渡してフラグを返す
	public	bool	GetFlag( FLAG_ID _id)
	{
	    int id = (int)_id ;
		return gameFlags[id] ;
	}
	
	public int GetVarible( int variableNo )
	{
	    return gameVariables[variableNo] ;
	}

	public void SetVariable( int val, int variableNo )
	{
	    Debug.Log( $"指定された変数　＝　{(VARIABLE_ID)variableNo}" ) ;
		Debug.Log( $"代入する値　　　＝　{val}" ) ;
		gameVariables[variableNo] = val ;
	}
	
//*****************************
//  ここから下はセーブデータ用
//*****************************
	//	全てのフラグを取得
	public	string[]	SaveAllFlags()
	{
		string[] flags	=	new string[gameFlags.Length] ;
		for( int i = 0; i < gameFlags.Length; i++ )
		{
			// Each element starts as null, and null + string in C# is just the string, so each
			// entry becomes "True" or "False".
			flags[i]	+=	gameFlags[i].ToString() ;
		}

		return flags ;
	}
	
	/// <summary>
	/// Restores flags by position from strings written by SaveAllFlags. A shorter array leaves the
	/// remaining flags unchanged, while a longer one throws.
	/// </summary>
	public	void	SetAllFlags(string[] flags )
	{
		for( int i = 0 ; i < flags.Length; i++ )
		{
			gameFlags[i] = bool.Parse( flags[i] ) ;
		}
	}

	//	全ての変数を取ってくる
	public	string[]	SaveAllVariables()
	{
		string[] variables = new string[gameVariables.Length] ;

		for( int i = 0 ; i < gameVariables.Length; i++ )
		{
			variables[i]	=	gameVariables[i].ToString() ;
		}

		return variables ;
	}
	
	/// <summary>
	/// Works the same way for variables: int.Parse fills each slot, and any text that is not an
	/// integer throws a FormatException.
	/// </summary>
	public	void		SetAllVariables ( string[] variables )
	{
		for( int i = 0 ; i < variables.Length; i++ )
		{
			gameVariables[i] = int.Parse( variables[i] ) ;
		}
	}
}
