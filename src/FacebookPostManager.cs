/*
 * Turns the object into a share button. Start starts TransformExtensions.Bounce on it and hooks
 * the ButtonBehaviour click, which passes the stored link, title, image, caption and message to
 * FacebookCombo.showFacebookShareDialog.
 */
using UnityEngine;

public class FacebookPostManager : MonoBehaviour
{
	string message = "Message";
	string link = "https://game.example/page";
	string linkName = "link name";
	string linkToImage = "https://cdn.example/repository/files/base_post_fb.png";
	string caption = "caption";

	void Start ()
	{
		StartCoroutine(TransformExtensions.Bounce(transform));
		// The handler reads the fields at click time, so values from Initialize reach the dialog
		// whether it runs before or after Start.
		GetComponent<ButtonBehaviour>().ClickButtonEvent += (buttonBehaviour, touch) =>
		{
            var dict = new System.Collections.Generic.Dictionary<string, object>()
            {
            {"link", link }, 
            {"name", linkName }, 
            {"picture", linkToImage }, 
            {"caption", caption }, 
            {"description", message }
            };
            FacebookCombo.showFacebookShareDialog(dict);
		};
	}

	public void Initialize(string messageArg, string linkArg, string linkNameArg, string linkToImageArg, string captionArg)
	{
		message = messageArg;
		link = linkArg;
		linkName = linkNameArg;
		linkToImage = linkToImageArg;
		caption = captionArg;
	}
}
