using System;

// The player's messages as the server's notification inbox sends them (ApiManager.GetNotificationInbox).
[Serializable]
public class MailModels
{
	public UsermessageModel[] usermessages;

	[Serializable]
	public class UsermessageModel
	{
		public int readstatus;
	}
}
