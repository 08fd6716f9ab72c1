/*
 * Shows short floating text messages: each call clones a prefab under this object, restacks the
 * messages already shown, then scales and slides the new one up before fading and destroying it.
 * Callers reach it through the static helpers, which depend on the instance that Awake sets, so an
 * active manager must exist in the scene first. The tweens use SetUpdate(true), so they run on
 * unscaled time and keep playing while the game is paused.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CibaMsgScrollManager : MonoBehaviour {

	public  static CibaMsgScrollManager instance;

	public GameObject  text_pre;


	public float showDuration = 1.5f;

	public float moveDuringTime = 0.3f;

	public float alphaDuringTime = 0.3f;

	public float alphaDelayTime = 1f;

	public float moveDis = 200;

	/// <summary>
	/// Height of the prefab's Text rect, read on the first Show and then reused; -1 means it has
	/// not been read yet.
	/// </summary>
	float rectHeight = -1;


	void Awake () {
		instance = this;
	}


	public static void ShowSceneMsgWithKey(string key){
		// A key with no text, or with empty text, shows nothing.
		if(!string.IsNullOrEmpty(CibaLanguageMgr.GetText(key))){
			ShowMsg(CibaLanguageMgr.GetText(key));
		}
	}
	
	public static void ShowMsg (string text) {
		instance.Show(text);
	}



	public void	Show(string text)
	{ 	
		//当前场景MsgList
		if (rectHeight < 0) {
			rectHeight = (text_pre.transform.Find ("Text").transform as RectTransform).rect.height;
		}
		// Existing children snap into place from the oldest down: with three messages and moveDis
		// 200, child 0 goes to y 600, child 1 to 400 and child 2 to 200, all before the new
		// message is added.
		int currShowIndex = this.transform.childCount;
		for (int i = 0; i < this.transform.childCount; i++)
		{
			GameObject temp = this.transform.GetChild(i).gameObject;
			(temp.transform as RectTransform).anchoredPosition = new Vector3(150, moveDis * currShowIndex, this.transform.position.z);
			currShowIndex--;
		}

		GameObject newShow = Instantiate(text_pre)as GameObject;

		newShow.transform.SetParent(this.transform);
		newShow.transform.localScale = Vector3.one;
		newShow.SetActive(true);

		Text st = newShow.transform.Find("Text").transform.GetComponent<Text>();

		st.text = text;


		st.material.renderQueue = st.material.renderQueue + 1;
		newShow.transform.DOScale (1, 0.05f).OnComplete (() => {
			newShow.transform.DOScale (1.1f, 0.3f).SetUpdate (true);
		});


		(newShow.transform as RectTransform).DOAnchorPosY(100 + rectHeight*0.5f, moveDuringTime).SetUpdate(true).OnComplete(()=>{


			// Once the slide to y = 100 + half the text height ends, the text drops to alpha 0.1.
			// After alphaDelayTime the background then fades from its own alpha to 0, and each
			// step is copied to the text.
			Image bgImage = newShow.GetComponent<Image>(); 
			Color bgImageColor = bgImage.color;
			bgImage.material.renderQueue = bgImage.material.renderQueue + 1;

			CString.CStringUtil.SetAlphaForText (st, 0.1f);
			DOTween.To(() =>bgImageColor.a , x =>bgImageColor.a = x , 0 , alphaDuringTime).SetDelay(alphaDelayTime).SetUpdate(true).OnUpdate(()=>{
				bgImage.color = bgImageColor;
				CString.CStringUtil.SetAlphaForText(st , bgImageColor.a);
			});

			// Timed from the end of the slide, so with the defaults the message is removed 1.5 s
			// later, after the fade has ended at 1.3 s.
			Destroy(newShow,showDuration);

		});



	}




}
