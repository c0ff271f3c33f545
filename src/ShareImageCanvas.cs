/*
 * Hides the share button and text, captures the screen to a timestamped PNG and, outside the
 * Editor, sends an Android send intent with that file and a score message. Then it shows the
 * button again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;

public class ShareImageCanvas : MonoBehaviour {

	private bool isProcessing = false;

	public Image buttonShare;
	public Text shareText;
	public GameManager manager;

	public void ButtonShare ()
	{
		// Hidden before the capture so they do not appear in the screenshot, even when a share is
		// already running.
		buttonShare.enabled = false;
		shareText.enabled = false;
		if (!isProcessing) {
			StartCoroutine (ShareScreenshot ());
		}
	}

	public IEnumerator ShareScreenshot ()
	{
		isProcessing = true;
		// ReadPixels needs the finished frame, so the capture waits until rendering ends.
		yield return new WaitForEndOfFrame ();

		Texture2D screenTexture = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels (new Rect(0f,0f,Screen.width,Screen.height), 0 , 0);
		screenTexture.Apply ();

		byte[] dataToSave = screenTexture.EncodeToPNG ();
		Destroy (screenTexture);

		// The timestamp to the second gives each share its own file name.
		string destination = Path.Combine (Application.persistentDataPath, System.DateTime.Now.ToString ("yyyy-MM-dd-HHmmss") + ".png");
		File.WriteAllBytes (destination, dataToSave);
		
		var message = "I've just survived for " + manager.surviveTime + " seconds in Toast Run. Try to beat my score! Download it now! " + manager.sharePath;
		var subject = "My new score of " + manager.surviveTime + " on Toast Run!";
		
		// In the Editor the PNG is still written, but no intent is sent.
		if (!Application.isEditor) {
			AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
			
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			
			AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject> ("parse", "file://" + destination);
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_STREAM"), uriObject);
			intentObject.Call<AndroidJavaObject> ("setType", "text/plain");
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), message);
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_SUBJECT"), subject);
			// This later setType call replaces the earlier text/plain type, so the intent is sent
			// as image/png.
			intentObject.Call<AndroidJavaObject> ("setType", "image/png");
			
			AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
			currentActivity.Call ("startActivity", intentObject);
		}
		// Cleared here so the next ButtonShare call can start a new capture.
		isProcessing = false;

		buttonShare.enabled = true;
		shareText.enabled = true;
	}
}
