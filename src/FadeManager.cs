/*
 * Fades a full-screen image between clear and opaque black by changing only its alpha. DoFadeOut
 * and DoFadeIn start their own coroutine, are refused while another such fade runs (isFadeEnd,
 * exposed through IsFadeEnd), and can call a callback when done. The FadeOut and FadeIn coroutines
 * are meant to be yielded by the caller; they share the hasfin flag, and one FadeOut overload also
 * lowers the BGM and loads a scene. Alpha moves by 255/fadeTime once per frame, so fadeTime counts
 * frames: the default 60 gives a step of 4.25, which reaches 255 on the 60th frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FadeManager : MonoBehaviour
{
	//  個人的にはここじゃない方が良いけど
	//  とりあえず簡易なのでここにつければ簡潔に書けそう
	[Header("フェードさせるイメージオブジェクト")] 
	[SerializeField] private Image	image;

	[Header("スタートフェードインするかどうか") ]
	[SerializeField] private bool 	isStartFadeIn ;

	/// <summary>
	/// Completion flag shared by FadeOut, FadeIn, FO and FI. Each coroutine sets it back to false
	/// when it starts.
	/// </summary>
	private bool	hasfin		;
    /// <summary>
    /// True while no DoFadeOut or DoFadeIn coroutine is running. Start sets it to true.
    /// </summary>
    private bool    isFadeEnd   ;
	private	void	Start()
	{
        isFadeEnd   =   true ;

		if( isStartFadeIn )
		{
		    Debug.Log( "スタートフェードイン" ) ;
			StartCoroutine( FadeIn() ) ;
		}
	}

    public bool IsFadeEnd()
    {
        return isFadeEnd ;
    }

    public void DoFadeOut ( float fadeTime = 60f , float waitSeconds = 0f , UnityEngine.Events.UnityAction onCompleted = null )
    {
        Debug.Log( "DoFadeOut" ) ;
        // A call is ignored while an earlier fade is still running.
        if( ! isFadeEnd ) return ;
        // Cleared before the coroutine starts, so a second call in the same frame is already
        // refused.
        isFadeEnd   =   false ;
        
		StartCoroutine( WaitFadeOut( fadeTime, waitSeconds, onCompleted ) ) ;
    }

    public IEnumerator WaitFadeOut( float fadeTime, float waitSeconds, UnityEngine.Events.UnityAction onCompleted )
	{
        Debug.Log( "WaitFadeOut" ) ;
		float add  						= 255f / fadeTime	;
		float fade						=  0f 				;

		// The predicate runs once per frame, so each frame raises fade by one step and paints it.
		yield return new WaitUntil(() => {
			fade += add;

			return FO2(fade);
		});

        // Set before the extra wait and the callback, so a new Do fade may start during that wait.
        isFadeEnd   =   true ;

		// ユニティちゃん暗転後の待ち時間
		yield return new WaitForSeconds( waitSeconds ) ;

        //  何か設定されてたら実行
        onCompleted?.Invoke() ;
	}

    /// <summary>
    /// Paints alpha fade/255 and reports true once fade has reached 255.
    /// </summary>
    private bool FO2( float fade )
    {
        Debug.Log( "FO2" ) ;
		bool hasFin		=	false ;

		if( fade >= 255f)
		{
			fade		=	255f 	;
			hasFin		=	true				;
		}
		
		Color col						=	new Color(
														0f		,
														0f		,
														0f		,
														fade / 255f
													 ) ;
		image.color						=	col ;

        return hasFin ;
    }

    public void DoFadeIn ( float fadeTime = 60f , float waitSeconds = 0f , UnityEngine.Events.UnityAction onCompleted = null  )
    {
        Debug.Log( "DoFadeIn" ) ;
        // Fade-ins and fade-outs share one isFadeEnd, so a fade-in is refused while a fade-out
        // runs, and the reverse.
        if( ! isFadeEnd ) return ;
        isFadeEnd   =   false ;

		StartCoroutine( WaitFadeIn( fadeTime, waitSeconds,onCompleted ) ) ;
    }

    public IEnumerator WaitFadeIn( float fadeTime, float waitSeconds, UnityEngine.Events.UnityAction onCompleted)
    {
        Debug.Log( "WaitFadeIn関数の始まり" ) ;
		float add  						= 255f / fadeTime	;
		float fade						= 255f 			;
		
		yield return new WaitUntil(() => {
			fade -= add;
			return FI2(fade) ;
		});

        isFadeEnd   =   true ;

		// ユニティちゃん暗転後の待ち時間
		yield return new WaitForSeconds( waitSeconds ) ;

        //  何か設定されてたら実行
        onCompleted?.Invoke() ;

    }

    /// <summary>
    /// Mirror of FO2 for fade-in. It reports true once fade drops to 0 or below.
    /// </summary>
    private bool FI2( float fade )
    {
        Debug.Log( "FI2関数の始まり" ) ;
		bool hasFin		=	false ;
		if( fade <= 0f)
		{
			fade		=	0f 	;
			hasFin		=	true			;
		}
		
		Color col						=	new Color(
													 	0f		,
														0f		,
														0f		,
														fade / 255f
													) ;
		image.color						=	col ;

        return hasFin ;
    }

	/// <summary>
	/// The caller yields this and regains control after the fade and the wait.
	/// </summary>
	public IEnumerator FadeOut( float fadeTime = 60f, float waitSeconds = 0f )
	{
		float add  						= 255f / fadeTime	;
		float fade						= 0f					;

		hasfin							= false							;
		
		while( !hasfin ) 
		{
			fade 		+= 	add											;
			// FO returns a bool, and yielding it makes Unity wait one frame between steps.
			yield return FO( fade )										;
		}

		// ユニティちゃん暗転後の待ち時間
		yield return new WaitForSeconds(waitSeconds);

	}

    public IEnumerator FadeOut( float fadeTime = 60f, SceneTransitionManager.SCENE_NAME scene = SceneTransitionManager.SCENE_NAME.Title, float waitSeconds = 0f )
	{
        // Asks SoundManager to lower the BGM, passing 0 and 60, before the screen darkens.
        SoundManager.Instance.ReservReduceBGM( 0f, 60f ) ;

		float add  						= 255f / fadeTime	;
		float fade						= 0f					;

		hasfin							= false							;
		
		while( !hasfin ) 
		{
			fade 		+= 	add											;
			yield return FO( fade )										;
		}

        Debug.Log( "Fade関数の終わり" ) ;

		// ユニティちゃん暗転後の待ち時間
		yield return new WaitForSeconds(waitSeconds);

        Debug.Log( "待機時間の終わり" ) ;
		// シーン遷移
		SceneTransitionManager.Instance.GoToScene(scene);

	}

	/// <summary>
	/// Same painting as FO2, but it records completion in the shared hasfin field that the FadeOut
	/// loops read.
	/// </summary>
	private bool FO( float fade )
	{
		if( fade >= 255f)
		{
			fade		=	255f 	;
			hasfin		=	true				;
		}
		
		Color col						=	new Color(
														0f		,
														0f 		,
														0f		,
														fade / 255f
													 ) ;
		image.color						=	col ;

		return	hasfin ;
	}

	public IEnumerator FadeIn( float fadeTime = 60f, float waitSeconds = 0f )
	{
		float add  						= 255f / fadeTime	;
		float fade						= 255f					;

		hasfin							= false							;
		
		while( !hasfin ) 
		{
			fade 		-= 	add											;
			// Same frame-by-frame stepping as FadeOut, counting down from 255 until FI reports 0.
			yield return FI( fade )										;
		}

		// ユニティちゃん暗転後の待ち時間
		yield return new WaitForSeconds(waitSeconds);
	}

	/// <summary>
	/// Fade-in counterpart of FO. It sets hasfin once fade has dropped to 0 or below.
	/// </summary>
	private	bool	FI( float fade)
	{
		if( fade <= 0f)
		{
			fade		=	0f 	;
			hasfin		=	true			;
		}
		
		Color col						=	new Color(
														0f		,
														0f		,
														0f		,
														fade / 255f
													 ) ;
		image.color						=	col ;

		return	hasfin ;
	}
}
