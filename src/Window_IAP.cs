/*
 * Runs the purchase window. It dims the scene while open, forwards each buy or restore button to
 * BoloIAP with a click sound, and shows a waiting panel between IAPStart and IAPFinished. Each
 * failure entry point waits one second, then hides the panel and opens a 150 by 100 message window
 * through WindowHelper. That message window's own blackdrop greys this window until the message is
 * closed.
 */
using UnityEngine;

public class Window_IAP : MonoBehaviour {
	public static Window_IAP Instance;
	public Animator anim;
	public GameObject gObj_WaitingPanel;
	private Blackdrop blackdrop;

	void Awake () {
		// WindowHelper checks this reference to keep a second purchase window from opening.
		Instance = this;
	}

	public void OpenWindow () {
		gameObject.SetActive(true);
		blackdrop = gameObject.AddComponent<Blackdrop>();
		blackdrop.Initialize(GetComponentsInChildren<UnityEngine.UI.Image>(), GetComponentsInChildren<UnityEngine.UI.Text>());
		anim.Play("Appear");
	}

	public void CloseWindow (bool _ifPlaySound) {
		if(_ifPlaySound) {
			Sound_Helper.Instance.MakeSound_button_click();
		}
		blackdrop.DestroyBlackdrop();
		anim.Play("Disappear");
		Destroy(gameObject, .34f);
	}

	public void OnButtonClick_BuyNoAds () {
		Sound_Helper.Instance.MakeSound_button_click();
		BoloIAP.PurchaseProduct_NoAds();
	}

	public void OnButtonClick_BuyGet500Coins () {
		Sound_Helper.Instance.MakeSound_button_click();
		BoloIAP.PurchaseProduct_Get500Coins();
	}

	public void OnButtonClick_BuyGet1000Coins () {
		Sound_Helper.Instance.MakeSound_button_click();
		BoloIAP.PurchaseProduct_Get1000Coins();
	}

	public void OnButtonClick_BuyGet5000Coins () {
		Sound_Helper.Instance.MakeSound_button_click();
		BoloIAP.PurchaseProduct_Get5000Coins();
	}

	public void OnButtonClick_RestoreNoAdsPurchase () {
		Sound_Helper.Instance.MakeSound_button_click();
		BoloIAP.PurchaseProduct_RestoreNoAds();
	}

	public void IAPStart () {
		gObj_WaitingPanel.SetActive(true);
	}

	public void IAPFinished () {
		gObj_WaitingPanel.SetActive(false);
	}

	public void IAPFinished_ConnectionFailed () {
		// Invoke finds the method by its name, so renaming the private handler stops it from
		// running without any compile error.
		Invoke("Invoke_IAPFinished_ConnectionFailed", 1f);
	}

	public void IAPFinished_PurchaseFailed () {
		Invoke("Invoke_IAPFinished_PurchaseFailed", 1f);
	}

	public void IAPFinished_RestoreFailed () {
		Invoke("Invoke_IAPFinished_RestoreFailed", 1f);
	}

	private void Invoke_IAPFinished_ConnectionFailed () {
		// The waiting panel stays up during the one-second delay, and IAPFinished does not cancel
		// a pending call.
		gObj_WaitingPanel.SetActive(false);
		WindowHelper.Instance.CreateWindow("Connection Failed", "Please check your internet connection and try again.", 150f, 100f);
	}

	private void Invoke_IAPFinished_PurchaseFailed () {
		gObj_WaitingPanel.SetActive(false);
		WindowHelper.Instance.CreateWindow("Purchase Failed", "No money was removed from your account.", 150f, 100f);
	}

	private void Invoke_IAPFinished_RestoreFailed () {
		gObj_WaitingPanel.SetActive(false);
		WindowHelper.Instance.CreateWindow("Restoration Failed", "There is no purchase to restore. Please purchase No Ads first.", 150f, 100f);
	}

}
