/*
 * Shows a Dialog's lines in a side panel, one per second, then hides the panel. A new call stops
 * the running sequence and starts over with the new dialog.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using UnityEngine.UI;
using System.Collections.Generic;

public class SideTipPanel : MonoBehaviour {
	
	public Text content;

	protected Dialog curDialog;
	
	public void SetTipContent(Dialog _content) {
		curDialog = _content;
		gameObject.SetActive(true);
		StopAllCoroutines();
		StartCoroutine(SetInActive());
	}
	
	IEnumerator SetInActive() {
		for(int i=0; i<curDialog.infos.Count; i++) {
			content.text = curDialog.infos[i].content;
			yield return new WaitForSeconds(1);
		}
		gameObject.SetActive(false);
	}
	
}
