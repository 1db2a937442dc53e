/*
 * Shows a floating text label: SetString sets the text, then the object rises by deltaY over
 * _time, fades out after _delay, and is destroyed when the rise ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FlagText : MonoBehaviour {
	public Text content;
	public CanvasGroup canvasGroup;

	[CNName("上移距离")]
	public float deltaY = 30;

	[CNName("上移时间")]
	public float _time = 2;
	[CNName("淡出延时")]
	public float _delay = 1;

	public void SetString(string s) {
		content.text = s;
		DoAction();
	}

	[ContextMenu("测试")]
	void DoAction() {
		transform.DOLocalMoveY(transform.localPosition.y + deltaY, _time).OnComplete(OnMoveComplete);
		// The fade lasts _time minus _delay, so it ends together with the rise. For example, with
		// 2 and 1 the fade runs from 1s to 2s.
		canvasGroup.DOFade(0, _time - _delay).SetDelay(_delay);
	}

	void OnMoveComplete() {
		gameObject.SetActive(false);
		Object.Destroy(this.gameObject);	//回收飘字对象
	}
}
