/*
 * Runs a scripted scene as a list of Event_tag commands. SetEvent loads the list and sets the
 * cursor index to 0, then Excute, run as a coroutine, dispatches each entry through the actions
 * table built in Start until it reaches an EVENT_EXIT entry or runs past the end. Each handler is
 * a nested coroutine that works on the panel, sound, flag and item managers and moves
 * currentEventNo itself: by one in most cases, to a label index for GoTo, or by two when a
 * conditional skip fails. The run ends in _Finalize, which clears the text and list, closes the
 * panel and gives the cursor back. Start must run before SetEvent, because Start creates
 * eventList.
 */
using UnityEngine;
using System ;
using System.Collections ;
using System.Collections.Generic ;
using UnityEngine.UI ;

public class EventManager : MonoBehaviour
{
    [Header("CommandPanelManager")]
    [SerializeField] private CommandPanelManager    cmdPanelManager     ;
    [Header("TextPanelManager" )]
    [SerializeField] private TextPanelManager       txtPanelManager     ;
    [Header("CharacterPanelManager" )]
    [SerializeField] private CharacterPanelManager  charPanelManager    ;
    [Header("GainItemManager" )]
    [SerializeField] private GainItemManager        gainItemManager     ;
    
    [Header("ParentPanels" )]
    [SerializeField] private GameObject[]           currentParentPanel  ;
    
    /// <summary>
    /// The script being run. SetEvent fills it and _Finalize empties it.
    /// </summary>
    private List<Event_tag>                         eventList           ;
    
    /// <summary>
    /// Dispatch table indexed by the EVENT_TYPE value. Each call returns a new coroutine that acts
    /// on the entry at currentEventNo.
    /// </summary>
    private Func<IEnumerator>[]                     actions             ;
    private Vector3                                 _mousePosition      ;
    private int                                     mX                  ;                                   
    private int                                     mY                  ;
    /// <summary>
    /// Index of the entry being run. Only SetEvent and the handlers change it, and Excute stops
    /// once it is no longer below eventList.Count, so a skip that goes past the end also ends the
    /// script.
    /// </summary>
    private int                                     currentEventNo      ;

    [System.Runtime.InteropServices.DllImport("USER32.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern void SetCursorPos(int X, int Y);

    void Start ()
    {
        // The slot index is the numeric value of EVENT_TYPE, so the order here must match that
        // enum. A type of EVENT_MAX or more would throw in Excute.
        actions				=	new Func<IEnumerator>[(int)EVENT_TYPE.EVENT_MAX];

		actions [0]			=	Null			;
		actions [1]			=	ShowImage		;
		actions [2]			=	HideImage		;
		actions [3]			=	DrawText		;
		actions [4]			=	SetActive		;
		actions [5]			=	PlaySe			;
		actions [6]			=	GainItem		;
		actions [7]			=	LoseItem		;
		actions [8]			=	GoTo			;
		actions [9]			=	SetLabel		;
		actions [10]		=	IfSkipBool		;
		actions [11]		=	IfSkipVariable	;
		actions [12]		=	SetBool			;
		actions [13]		=	SetVariable		;
		actions [14]		=	FadeOut			;
		actions [15]		=	FadeIn			;
        actions [16]        =   Wait            ;
        actions [17]        =   StopBgm         ;
        actions [18]        =   Null            ;

        // SetEvent calls Clear on this list, so calling SetEvent before Start has run would find
        // it null.
        eventList           =   new List<Event_tag>() ;
	}

    /// <summary>
    /// Undoes the state Excute set up. It releases isEvent, closes the panel, and unlocks and shows
    /// the cursor. currentEventNo is not reset here; the next SetEvent resets it.
    /// </summary>
    private IEnumerator _Finalize ()
    {
        Debug.Log( "イベント最終処理" ) ;
        
        txtPanelManager.SetText( "" ) ;
        eventList.Clear( ) ;
        
        GameManager.Instance.ClosePanel() ;        
        GameManager.Instance.isEvent    =   false ;
        
        Cursor.lockState    =   CursorLockMode.None ;
        Cursor.visible      =   true                ;

        yield return new WaitForSeconds(0.2f) ;        
    }

    /// <summary>
    /// Start this as a coroutine after SetEvent. The cursor stays hidden and locked, and isEvent
    /// stays true, until _Finalize runs.
    /// </summary>
    public IEnumerator Excute()
    {
    	GameManager.Instance.isEvent    =   true ;	

        Cursor.visible      =   false               ;
        Cursor.lockState    =   CursorLockMode.Locked ;

        while( currentEventNo < eventList.Count )
        {
            eventList[currentEventNo].PRINT_DEBUG_INFO();
            
            //  終端
            if( eventList[currentEventNo].type == EVENT_TYPE.EVENT_EXIT )
            {
                // Leaves currentEventNo on the exit entry and goes straight to finalization.
                break ;
            }		
            
            // Unity waits for a yielded IEnumerator as a nested coroutine, so each command
            // finishes before the loop checks the index again. The loop never advances the index
            // itself. For example, with [SET_LABEL, EVENT_EXIT], SetLabel moves the index 0→1 and
            // the next pass breaks.
            yield return actions[(int)eventList[currentEventNo].type]();        
        }

        // Also runs for an empty list, where the loop body never executes, so the panel is still
        // closed and the cursor restored.
        yield return _Finalize() ;

        yield return true ;

    }

    /// <summary>
    /// Replaces the whole script and restarts it from entry 0. Entries are kept in the given order,
    /// which is the order GoTo, IfSkip and Excute rely on.
    /// </summary>
    public void SetEvent( Event_tag[] events )
    {
        // Position of each entry, passed to SET_DEBUG_INFO so debug output can name it.
        int c = 0 ;
            currentEventNo  =   0 ;
        
        eventList.Clear();

		foreach (var e in events) 
		{
            //  デバッグ表示用
		    e.SET_DEBUG_INFO(c);
			    eventList.Add(e) ;
		    c++ ;
		}
    }
    
	//
	//  ここからシナリオ用のイベント
	//
	private IEnumerator Null()
	{
		//
		//  何もしないイベント
  		//

        Debug.Log( "Null()" ) ;
        // Advances one entry and then pauses 0.2 s.
        currentEventNo++        ;
		yield return new WaitForSeconds(0.2f) ;
    }
	
	private IEnumerator ShowImage()
	{
		//
	    //  キャラクタを表示する
		//
		
		Debug.Log( "EVENT_ShowImage" ) ;
		
		//  表示する画像
		IMAGE_TYPE showImage    =   charPanelManager.IntToIMAGE_TYPE( eventList[currentEventNo].param1 ) ;

		Debug.Log( $"show_param2 {eventList[currentEventNo].param2}" ) ;

        // A param2 of zero or less sets the sprite at once. A positive param2 goes to the other
        // SetSprite overload, whose result is yielded, so the script waits on it before moving on.
        if( eventList[currentEventNo].param2 <= 0 )
        {
            charPanelManager.SetSprite( showImage ) ;
        }
        else
        {
            yield return charPanelManager.SetSprite( showImage, eventList[currentEventNo].param2 ) ;		
        }
        
        currentEventNo++    ;
		yield return new WaitForSeconds(0.2f) ;
    }

    private IEnumerator HideImage()
    {
        //
        //  キャラクタを非表示にする
        //
        Debug.Log( "EVENT_HideImage" ) ;
        Debug.Log( $"show_param2 {eventList[currentEventNo].param2}" ) ;

        // Same split as ShowImage: a param2 of zero or less hides at once, and a positive value is
        // passed on and waited for.
        if( eventList[currentEventNo].param2 <= 0 )
        {
            charPanelManager.HideSprite() ;
        }
        else
        {
            yield return charPanelManager.HideSprite( eventList[currentEventNo].param2 ) ;		
        }

        currentEventNo++    ;
		yield return new WaitForSeconds(0.2f) ;
    }

    /// <summary>
    /// Opens panel 1 and then shows msg until X or Return is pressed. The wait of about 0.4 s for
    /// the open animation happens only when the parent panel was closed.
    /// </summary>
    private IEnumerator DrawText()
	{
		//
	    //  テキストを表示
    	//
    	Debug.Log("EventManager.DrawText()");
		
		//	親を開く
		if( ! GameManager.Instance.IsParentPanelOpen() )
		{
		    GameManager.Instance.OnPanel(1) ;       

			yield return new WaitForSeconds( 0.4f ) ;		//	アニメーションの再生時間
		}
		else
		{
		    // OnPanel(1) is called in both branches. The only difference is whether the script
		    // waits for the animation.
		    GameManager.Instance.OnPanel(1) ;               
		}
		
	    var isEnd   =   false   ;
	    float       timer   =   0f  ;   

		while( ! isEnd )
		{
            txtPanelManager.DrawText( eventList[currentEventNo].msg ) ;

            //  矢印の点滅
            timer   +=  Time.deltaTime  ;
            
            // Time.deltaTime accumulates toward one second, so the arrow toggles about once a
            // second whatever the frame rate. At 60 fps that is roughly every 60 frames.
            if( timer >= 1.0f )
            {
                txtPanelManager.Blink()     ;
                timer   =   0.0f            ;
            }
            
            if ( IsPressedEnter() )
            {
                isEnd   =   true ;
            }

			// Yields for one frame, so GetKeyDown sees a fresh frame on each check. Without the
			// yield the loop would never let a frame end.
			yield return false ;
		}
		
		// The index advances only after the key press, so the next command starts after the text
		// is dismissed.
		currentEventNo++;
	}

    /// <summary>
    /// True only on the frame X or Return goes down. These are the same keys that
    /// GainItemManager.WaitKey checks.
    /// </summary>
    private bool IsPressedEnter (  )
	{
        if ( Input.GetKeyDown( KeyCode.X ) ||
			 Input.GetKeyDown( KeyCode.Return ) )
		{
			return true ;
		}
		
		return false ;
	}

    private IEnumerator SetActive ()
	{
		Debug.Log( $"Search name is { eventList[currentEventNo].msg }" ) ;

        // msg must name a child (Transform.Find also takes a slash path) under the parent for the
        // current location. Find returns null when nothing matches.
        var target  =   currentParentPanel[(int)GameManager.Instance.locate].transform.Find( eventList[currentEventNo].msg ) ;
	          
        Debug.Log( $"Found target{target}" ) ;

        // Flips the target's current active state instead of setting it, so running the same entry
        // twice restores the original state.
        target.gameObject.SetActive( ! target.gameObject.activeSelf ) ;

        currentEventNo++;
        yield return new WaitForSeconds( 0.01f ) ;
	}

    private IEnumerator PlaySe()
	{
        // param1 is turned into a sound-effect value by SoundManager. The script pauses only 0.1 s
        // and does not wait for the sound to end.
        SESoundData.SE  data    =   SoundManager.Instance.IntToSESoundData( eventList[currentEventNo].param1 ) ;
        SoundManager.Instance.PlaySE( data ) ;

        currentEventNo++;
        yield return new WaitForSeconds( 0.1f ) ;
	}

    private IEnumerator GainItem ()
    {
        // param1 is the item index into GainItemManager's name and sprite arrays.
        gainItemManager.SetItemNo( eventList[currentEventNo].param1 ) ;
        gainItemManager.PrintGainItem() ;

    	//	クリックするまで待つ
		yield return new WaitUntil( () =>
		{
		    return gainItemManager.WaitKey() ;
 		} ) ;

        gainItemManager.ClearGainItem() ;
        // The panel is cleared before the item is added. ClearGainItem does not touch itemNo, so
        // SetItemToBox still adds the same item.
        gainItemManager.SetItemToBox()  ;
		
		currentEventNo++;
		yield return new WaitForSeconds( 0.2f ) ;
    }

    private IEnumerator LoseItem ()
    {
        // param1 is cast to ITEM_ID and passed to the inventory panel for removal.
        gainItemManager.LoseItem( (ITEM_ID)eventList[currentEventNo].param1 ) ;

        currentEventNo++;
        yield return new WaitForSeconds( 0.2f ) ;
    }

    private IEnumerator GoTo ()
	{
		//
		//	指定したラベルまでジャンプ
		//

		//	見つかったら位置を返す（見つからなかった時は-1）
		var index = _SearchLabel( currentEventNo, eventList[currentEventNo].msg ) ;

        if( index == -1 )
		{
			Debug.Log( "ラベルがありません" ) ;

			// An unknown label is logged and the script just moves on to the next entry.
			++currentEventNo ;
		}
		else
		{
			currentEventNo = index ;
		}
		
		yield return true ;
	}
	
	/// <summary>
	/// Searches from start+1 to the end, then wraps around from 0 up to start-1, and returns the
	/// first match. With label "A" at 2 and 7, a GoTo at 5 returns 7, and a GoTo at 8 wraps and
	/// returns 2.
	/// </summary>
	private int _SearchLabel ( int start, string label )
	{
		// Keeps the original start for the wrap-around pass, because start is moved forward next.
		var i       =   start ;

		//	現在の位置を+1に
		start		+=	1 ;
		//	現在の位置から、リストの長さまで、順に判定
		for( int j = start; j < eventList.Count; j++ )
		{
			var it = eventList[j] ;

			if( it.type == EVENT_TYPE.SET_LABEL && it.msg == label )
			{
				return j ;
			}
		}
      
        //  現在の位置まで決定
		for( int j = 0; j < i; j++ )
		{
			var it = eventList[j] ;

			if( it.type == EVENT_TYPE.SET_LABEL && it.msg == label )
			{
				return j ;
			}
		}

        return -1 ;	
	}
	
	private IEnumerator SetLabel ()
	{
		//	ラベル自体は何も実行する命令がない。
		//	関数を作る必要はない。

        Debug.Log( "SetLabel" ) ;
		// A label only marks a position for GoTo, so running it just moves to the next entry.
		++currentEventNo ;
        yield return true ;
	}
	
	/// <summary>
	/// param1 is a flag index and param2 a COMPARE_TYPE. When the test holds, the next entry runs;
	/// otherwise that entry is skipped (+2). For example, at index 4 with IF_EQUAL and the flag
	/// false, the script continues at 6.
	/// </summary>
	private IEnumerator IfSkipBool ()
	{
		//
		//	指定のフラグの状態で判断
		//
		
		Debug.Log( "比較したいフラグID　　　" + (FLAG_ID)eventList[currentEventNo].param1 ) ;
		Debug.Log( "比較方法　　　　　　　　" + (COMPARE_TYPE)eventList[currentEventNo].param2 ) ;
		Debug.Log( "比較したいフラグの状況　" + GameFlagManager.Instance.GetFlag( eventList[currentEventNo].param1 ) ) ;

		var isEvent		=	false ;

        // A COMPARE_TYPE other than these two leaves isEvent false, so the next entry is skipped.
        switch( (COMPARE_TYPE)eventList[currentEventNo].param2 )
        {
            case COMPARE_TYPE.IF_EQUAL :
				if( GameFlagManager.Instance.GetFlag(eventList[currentEventNo].param1) ) 
				{
					isEvent		=	true ;
				}
            break ;
            case COMPARE_TYPE.IF_NOT_EQUAL :
				if( ! GameFlagManager.Instance.GetFlag(eventList[currentEventNo].param1) ) 
				{
					isEvent		=	true ;
				}
            break ;
        }

		if( isEvent )
		{
		    ++currentEventNo	;
		}
		else
		{
		    currentEventNo += 2	;
		}

	    yield return true ;
	}
	
	/// <summary>
	/// Compares variable param1 with the integer in msg, using the same run-next-or-skip-next rule
	/// as IfSkipBool. With msg "3", the variable equal to 3 and IF_EQUAL, the index advances by
	/// one.
	/// </summary>
	private IEnumerator IfSkipVariable ()
	{
		//
		//	指定の変数で判断
		//
		var isEvent		=	false ;
	
		//
		//	文字列を数値に変換する
		//
		int result ;
		// When msg is not an integer, TryParse sets result to 0 and success to false, so the test
		// counts as failed and the next entry is skipped.
		var success 	= 	int.TryParse( eventList[currentEventNo].msg, out result ) ;
		Debug.Log( "変数と比較する関数" ) ;
		Debug.Log( $"比較したい数{result}" ) ;        
        Debug.Log( $"比較する値{ GameFlagManager.Instance.GetVarible(eventList[currentEventNo].param1) }" ) ;        

		//
		//	変換に成功したら
		//
		if( success )
		{
			var val		=	GameFlagManager.Instance.GetVarible( eventList[currentEventNo].param1 ) ;

            switch( (COMPARE_TYPE)eventList[currentEventNo].param2 )
            {
                case COMPARE_TYPE.IF_EQUAL :
				    //	数値が等しかったら
				    if( result  == val )
				    {
						isEvent		=	true ;
				    }
                break ;

                case COMPARE_TYPE.IF_NOT_EQUAL :
				    //	数値が等しくなかったら
				    if( result != val )
				    {
						isEvent		=	true ;
				    }
                break ;
            }
		}
		
		//	成り立っていたら
		//
		if( isEvent )
		{
		    ++currentEventNo	;
		}
		else
		{
		    currentEventNo += 2	;
		}

	    yield return true ;
	}

    private IEnumerator SetBool()
	{
		//
		//	指定のフラグに、指定の状態を設定
		//
		var setBool =   bool.Parse( eventList[currentEventNo].msg ) ;
		GameFlagManager.Instance.SetFlag( (FLAG_ID)eventList[currentEventNo].param1, setBool ) ;

        currentEventNo++;
		yield return new WaitForSeconds( 0.2f ) ;
	}
	
	/// <summary>
	/// param1 is the variable number, param2 a SET_VARIABLE_TYPE, and msg the operand. For example,
	/// a value of 5 with SUB and msg "2" gives 3. When msg does not parse, or the type is something
	/// else, the variable keeps its value and the script still advances.
	/// </summary>
	private IEnumerator SetVariable ()
	{
		//
		//	指定の変数に、指定の数値を設定
		//
		
		//
		//	文字列を数値に変換する
		//
		int result;
		var success = int.TryParse(eventList[currentEventNo].msg, out result) ;
		Debug.Log( $"変数にセットする関数" ) ;
		Debug.Log( $"代入したい数{result}" ) ;        
		Debug.Log( $"現在の値{ GameFlagManager.Instance.GetVarible(eventList[currentEventNo].param1) }" ) ;        

		//
		//	変換に成功したら
		//
		if (success)
		{
			var val		=	GameFlagManager.Instance.GetVarible( eventList[currentEventNo].param1 ) ;
			
            switch( (SET_VARIABLE_TYPE)eventList[currentEventNo].param2 )
            {
                //	値を足し込む
                case SET_VARIABLE_TYPE.ADD :
				// All case sections of one switch share a scope, so the SUB case reuses this tmp
				// by assignment. Moving this case or its declaration would break SUB.
				var tmp =   val + result ;
			    Debug.Log( $"TYPE_ADD : {val} + {result}" ) ;
				GameFlagManager.Instance.SetVariable( tmp, eventList[currentEventNo].param1 ) ;
                break ;
                //	引く
                case SET_VARIABLE_TYPE.SUB :
			    Debug.Log( $"TYPE_SUB : {val} - {result}" ) ;
				tmp = val - result ;
				GameFlagManager.Instance.SetVariable( tmp, eventList[currentEventNo].param1 ) ;
                break ;
                //	代入
                case SET_VARIABLE_TYPE.ASSIGN :
			    Debug.Log( $"TYPE_ASSIGN : {result}" ) ;
				GameFlagManager.Instance.SetVariable( result, eventList[currentEventNo].param1 ) ;
                break ;
            }
		}
		else
		{
		    Debug.Log( $"文字列を数値に変換できませんでした" ) ;		
		}

        currentEventNo++;
		yield return new WaitForSeconds( 0.2f ) ;
	}

	private IEnumerator FadeOut ()
	{
	    // Starts GameManager's fade and then waits a fixed 1 s, without checking whether the fade
	    // has finished.
	    GameManager.Instance.FadeOut() ;

		currentEventNo++ ;
		yield return new WaitForSeconds( 1.0f ) ;
	}
	
	private IEnumerator FadeIn ()
	{
        GameManager.Instance.FadeIn() ;

	    currentEventNo++ ;
	    yield return new WaitForSeconds( 1.0f ) ;
	}

    private IEnumerator Wait ()
    {
        // param3 gives the wait in seconds, followed by an extra 0.1 s pause.
        yield return new WaitForSeconds( eventList[currentEventNo].param3 ) ;

        currentEventNo++;
        yield return new WaitForSeconds( 0.1f ) ;
    }

    private IEnumerator StopBgm()
    {
	    // param3 and param4 are passed straight to SoundManager.StopBGM.
	    SoundManager.Instance.StopBGM( eventList[currentEventNo].param3, eventList[currentEventNo].param4 ) ;

        currentEventNo++;
        yield return new WaitForSeconds( 0.1f ) ;
    }
}
