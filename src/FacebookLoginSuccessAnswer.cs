/*
 * Plain data holders for a successful login reply: FacebookLoginSuccessAnswerData wraps the
 * payload under Success. Each constructor fills strings with empty text and the achievement array
 * with a zero-length array, so a freshly built answer has no null members.
 */
using UnityEngine;

internal class FacebookLoginSuccessAnswer{
	public string SessionId;
	public string Username;
	public string AccessToken;
	
	public SingleAchievement[] Achievements ;
	
	public string Avatar;
	public int Credits;
	public string FacebookId;
	public bool ChangePassword;

	public FacebookLoginSuccessAnswer(){
		SessionId = string.Empty;
		Username = string.Empty;
		AccessToken = string.Empty;
		Achievements = new  SingleAchievement[0];
		Avatar = string.Empty;
		Credits = 0;
		FacebookId  = string.Empty;
		ChangePassword = false;
	}
	
}

public class SingleAchievement{
	public int id;
	public int perc;
}

internal class FacebookLoginSuccessAnswerData{
	public FacebookLoginSuccessAnswer Success;
	public FacebookLoginSuccessAnswerData(){
		Success = new FacebookLoginSuccessAnswer();
	}
	
}
