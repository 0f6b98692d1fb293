/*
 * Opens and closes a command panel through an Animator bool and tracks when the animation has
 * finished. Open activates the object first, and Close deactivates it only after the hidden state
 * has played out; both go through one waiting coroutine. While it runs, IsTransition is true and
 * further Open or Close calls are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// バトルコマンドパネルのアニメーションを管理するクラス
/// </summary>
public class CommandPanelAnimation : MonoBehaviour
{
    [Header("自分自身のアニメーター")]
    [SerializeField] private Animator _animator = null;
    [Header("アニメーターコントローラーのレイヤー（通常は0）")]
    [SerializeField] private int _layer = 0;

    //　アニメーターコントローラーに設定してあるパラメータ
    private static readonly int ParamIsOpen = Animator.StringToHash("IsOpen");

    /// <summary> パネル（自分自身）が開いているか </summary>
    public bool IsOpen => gameObject.activeSelf;
    /// <summary> アニメーションが遷移中か </summary>
    public bool IsTransition { get; private set; }

    /// <summary>
    /// 即座にパネルの表示を切り替える
    /// </summary>
    /// <param name="isActive">セットする値</param>
    public void SetActive(bool isActive)
    {
        gameObject.SetActive(isActive);
    }

    /// <summary>
    /// 開く
    /// </summary>
    public void Open()
    {
        Debug.Log("CommandPanelOpen!");
        if (IsOpen || IsTransition)
        {
            return;
        }

        //今から表示し、遷移が完了したらコマンドを操作可能にする（これ以降処理が走らなくなるので、コマンドが表示し終わるまで処理をロックするような感じ）
        gameObject.SetActive(true);
        _animator.SetBool(ParamIsOpen, true);
        StartCoroutine(WaitAnimation("Shown"));
    }

    /// <summary>
    /// 閉じる
    /// </summary>
    public void Close()
    {
        if (!IsOpen || IsTransition)
        {
            return;
        }
        _animator.SetBool(ParamIsOpen, false);
        //コマンドを見えなくし、コマンドを選択できないようする
        StartCoroutine(WaitAnimation("Hidden", () => { gameObject.SetActive(false); }));
    }

    /// <summary>
    /// アニメーションが終了するのを待つコルーチン
    /// </summary>
    /// <param name="stateName">遷移するステートの名前</param>
    /// <param name="onCompleted">終了時に呼ばれる匿名関数</param>
    /// <returns></returns>
    private IEnumerator WaitAnimation(string stateName, UnityAction onCompleted = null)
    {
        Debug.Log("StartWaitAnimationCorutine!");
        IsTransition = true;
        // Waits until the animator is in the named state and its normalizedTime has reached 1,
        // meaning the state has played through once; until then IsTransition stays true.
        yield return new WaitUntil(() =>
        {
            var animatorStateInfo = _animator.GetCurrentAnimatorStateInfo(this._layer);
            return animatorStateInfo.IsName(stateName) && 1.0f <= animatorStateInfo.normalizedTime;
        });
        IsTransition = false;
        onCompleted?.Invoke();
        Debug.Log("オープンアニメーション終了");
    }

}
